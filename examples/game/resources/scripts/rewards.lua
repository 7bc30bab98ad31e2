-- Rewards handed out by the sample quest.
function GiveCampReward(player, amount, itemName)
end
