/*
 * Exercises the quest tree: a two-task quest from the test helper has its tasks and objectives
 * reordered, is given a condition and an action, and loses a task, with labels checked after each
 * step. A second test checks how the primary, secondary and repeatable flags affect each other.
 */
using Common;
using Xunit;

namespace Common.Tests
{
    public class QuestTreeTests
    {
        [Fact]
        public void TaskTree_NumbersMovesRemovesAndDescribes()
        {
            Quest quest = TestUtil.TwoTaskQuest();
            // The first task already holds nodes (its second node describes as "OnAccept") and the
            // second holds none, which the IsEmpty checks below depend on.
            QuestNode_Task first = quest.GetTasks()[0], second = quest.GetTasks()[1];
            Assert.Equal("[2] Go home", second.Description(Language.enUS, "", ""));
            Assert.Equal("OnAccept", first.GetNodes()[1].Description(Language.enUS, "", ""));

            // Task labels carry a one-based position, so moving the second task up relabels it
            // "[1]" and renumbers the first to "[2]".
            second.MoveUp();
            Assert.Equal("[1] Go home", second.Description(Language.enUS, "", ""));
            Assert.Equal("[2] Find the way", first.Description(Language.enUS, "", ""));
            // The task is already at the top, so this MoveUp leaves the order alone; likewise the
            // second MoveDown below finds it already at the bottom.
            second.MoveUp();
            Assert.Same(second, quest.GetTasks()[0]);
            second.MoveDown();
            second.MoveDown();
            Assert.Same(second, quest.GetTasks()[1]);

            QuestNode_Objective key = (QuestNode_Objective)first.GetObjectives().GetNodes()[0];
            key.MoveDown();
            Assert.Same(key, first.GetObjectives().GetNodes()[1]);
            // New conditions and actions describe with their defaults: an amount of zero, and '?'
            // for the token that is not yet set.
            key.GetConditions().Add(new ScriptableCondition_HasMoney());
            key.GetActions().Add(new ScriptableAction_GiveToken());
            Assert.Equal("HasMoney >= '0'", key.Condition(Language.enUS, "", ""));
            Assert.Equal("GiveToken '?'", key.Action(Language.enUS, "", ""));

            Assert.False(first.IsEmpty());
            Assert.True(second.IsEmpty());
            // Removing the first task renumbers the one left to "[1]"; uid 100 matches no task, so
            // the lookup gives -1.
            quest.RemoveTask(first);
            Assert.Equal("[1] Go home", second.Description(Language.enUS, "", ""));
            Assert.Equal(-1, quest.GetTaskIndexFromUid(100));
        }

        [Fact]
        public void QuestFlags_PrimaryAndSecondaryExcludeEachOther()
        {
            Quest quest = new Quest(1);
            quest.SetSecondary(true);
            quest.SetRepeatable(true);
            // Setting primary after secondary leaves Primary and Repeatable only, so primary
            // clears secondary; the final None shows that one of the two clearing calls also drops
            // Primary.
            quest.SetPrimary(true);
            Assert.Equal(Quest.Flag.Primary | Quest.Flag.Repeatable, quest.GetFlags());
            quest.SetSecondary(false);
            quest.SetRepeatable(false);
            Assert.Equal(Quest.Flag.None, quest.GetFlags());
        }
    }
}
