-- Sample scripts for the quest example: main.lua loads the rest.
script.load("scripts/rewards.lua")

function GuardTalked(player, giver)
    return true
end

function HasVisitedCamp(player)
    return false
end
