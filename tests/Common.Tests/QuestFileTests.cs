/*
 * Tests quest files and the QuestUtil lookups built on them. One test writes a fully populated
 * quest with TestUtil.WriteQuest and compares everything read back. Another hand-writes a version
 * 3 file to show that the reader still follows the older layout. The rest resolve task and
 * objective names and uids against a game folder, including a mod's own copy, and check how quest
 * conditions keep or drop saved uids. The asserts show TwoTaskQuest as uid 42, with tasks 100
 * "Find the way" and 200 "Go home", and objectives 11 "Find the key" and 12 "Open the door".
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using Xunit;

namespace Common.Tests
{
    public class QuestFileTests
    {
        [Fact]
        public void WrittenQuest_ReadsBackWhole()
        {
            Quest quest = TestUtil.TwoTaskQuest();
            quest.SetSecondary(true);
            quest.SetRepeatable(true);
            quest.GetGroup().SetText(Language.enUS, "Group");
            quest.GetGroup().GetRoot().SetText(Language.enUS, "The lost key");
            // German text with characters outside ASCII checks that strings survive the write and
            // read encoding.
            quest.GetGroup().GetRoot().SetText(Language.de, "Der verlorene Schlüssel – ✓");
            QuestNode_Task first = quest.GetTasks()[0];
            first.SetText(Language.de, "Finde den Weg");
            first.SetIsBlocker(true);
            ((QuestNode_Description)first.GetNodes()[0]).SetText(Language.enUS, "Look around.");

            // A task's node 1 is a scriptable container, and Add returns the new event that is
            // placed in it.
            QuestNode_Event onAccept = (QuestNode_Event)((QuestNode_ScriptableContainer)first.GetNodes()[1]).Add();
            onAccept.SetText(Language.enUS, "Accepted");
            onAccept.GetActions().Add(new ScriptableAction_BeginQuestTask("quests/other.qst", 5));
            // The Lua action gets a PlayerId argument and a Number argument of 2.5, so both
            // argument kinds are written out.
            ScriptableAction_LuaScript lua = (ScriptableAction_LuaScript)ScriptableAction.Create(ScriptableAction.Type.LuaScript);
            lua.FunctionName = "Give(player, count)";
            lua.Args.Add(new LuaArg { type = LuaArg.Type.PlayerId });
            lua.Args.Add(new LuaArg { type = LuaArg.Type.Number, numberValue = 2.5f });
            onAccept.GetActions().Add(lua);

            QuestNode_Objective key = (QuestNode_Objective)first.GetObjectives().GetNodes()[0];
            ScriptableCondition_HasKilled killed = new ScriptableCondition_HasKilled();
            Property[] properties = killed.GetEditableProperties(Language.enUS, "", "");
            // Two record paths and a count of 3, joined by OR with an OnQuestTask condition,
            // exercise list values and the collection operator.
            properties[0].Value = new List<string> { "records/a.dbr", "records/b.dbr" };
            properties[1].Value = 3u;
            killed.SetEditableProperties(Language.enUS, "", "", properties);
            key.GetConditions().Add(killed);
            key.GetConditions().Add(new ScriptableCondition_OnQuestTask("quests/other.qst", 9, false));
            key.GetConditions().SetOperator(ScriptableConditionOperator.Or);

            QuestNode_Event onComplete = (QuestNode_Event)((QuestNode_ScriptableContainer)quest.GetTasks()[1].GetNodes()[3]).Add();
            onComplete.GetActions().Add(ScriptableAction.Create(ScriptableAction.Type.GiveMoney));

            string path = Path.Combine(TestUtil.TempDir(), "q.qst");
            TestUtil.WriteQuest(quest, path);
            Quest back = TestUtil.ReadQuest(path);

            // The uid 42 comes from TwoTaskQuest.
            Assert.Equal(42u, back.GetUid());
            Assert.Equal(Quest.Flag.Secondary | Quest.Flag.Repeatable, back.GetFlags());
            Assert.Equal("Der verlorene Schlüssel – ✓", back.GetName(Language.de));
            // A language that was given no text reads back as an empty string.
            Assert.Equal("", back.GetName(Language.fr));
            // Every text node is compared in every language through its description, condition and
            // action strings, so nothing that is written is left unchecked.
            List<QuestNode> before = quest.GetTextNodes(Quest.Version), after = back.GetTextNodes(Quest.Version);
            Assert.Equal(before.Count, after.Count);
            for (int i = 0; i < before.Count; i++)
            {
                for (int l = 0; l < Languages.numLanguages; l++)
                {
                    Language language = (Language)l;
                    Assert.Equal(before[i].Description(language, "", ""), after[i].Description(language, "", ""));
                    Assert.Equal(before[i].Condition(language, "", ""), after[i].Condition(language, "", ""));
                    Assert.Equal(before[i].Action(language, "", ""), after[i].Action(language, "", ""));
                }
            }
            QuestNode_Task firstBack = back.GetTasks()[0];
            Assert.Equal(new uint[] { 100, 200 }, new[] { firstBack.GetUid(), back.GetTasks()[1].GetUid() });
            Assert.True(firstBack.GetIsBlocker());
            Assert.Equal(new uint[] { 11, 12 }, new[] { ((QuestNode_Objective)firstBack.GetObjectives().GetNodes()[0]).GetUid(), ((QuestNode_Objective)firstBack.GetObjectives().GetNodes()[1]).GetUid() });
            // Each condition is wrapped in parentheses around OR. The task shows as '?' because
            // other.qst does not exist and its task name cannot be read.
            Assert.Equal("(HasKilled 'a.dbr|b.dbr', >= '3') OR (OnQuestTask 'other.qst', '?', 'False')",
                firstBack.GetObjectives().GetNodes()[0].Condition(Language.enUS, "", ""));
            ScriptableAction_LuaScript luaBack = (ScriptableAction_LuaScript)((QuestNode_Event)((QuestNode_ScriptableContainer)firstBack.GetNodes()[1]).GetNodes()[0]).GetActions().GetAction(1);
            // The PlayerId argument is shown as a placeholder and 2.5 keeps its fraction.
            Assert.Equal("LuaScript 'Give({PlayerId}, 2.5)'", luaBack.GetDescription(Language.enUS, "", ""));
        }

        /// <summary>
        /// Writes the length in bytes, not characters, followed by UTF-16 little-endian bytes, so
        /// "Old group" (9 characters) is written as 18 and then 18 bytes.
        /// </summary>
        private static void UnicodeString(BinaryWriter writer, string text)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        [Fact]
        public void Version3File_ReadsThroughTheOlderLayouts()
        {
            string path = Path.Combine(TestUtil.TempDir(), "old.qst");
            // The fields are written in the order the version 3 reader expects; the inline
            // comments mark the fields that later versions add.
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // The four-byte ASCII tag is written without a length prefix, followed by the
                // version number.
                w.Write(Encoding.ASCII.GetBytes("QST2"));
                w.Write(3);                             // version: no text offset before 6
                w.Write(77u); w.Write(1u);              // uid, flags
                w.Write(1);                             // tasks
                w.Write(300u); w.Write(0u);             // task uid (from 3), flags
                w.Write(1);                             // one OnAccept event
                w.Write(0u); w.Write(0u);               // flags, no conditions
                w.Write(1u); w.Write(4); w.Write((byte)0); w.Write(50);  // GiveMoney 50
                w.Write(1);                             // one objective, no uid before 4
                w.Write(0u); w.Write(0u);               // flags, legacy conditions before 5
                w.Write(1u); w.Write(0); w.Write(8); w.Write((byte)0); w.Write(4); w.Write(25u);  // HasMoney > 25
                w.Write(0u);                            // no actions
                w.Write(0);                             // no OnComplete, no flags before 8
                w.Write(1);                             // one language, strings in the older form
                byte[] name = Encoding.UTF8.GetBytes("enUS");
                w.Write(name.Length); w.Write(name);
                // The texts are read in this order: group, quest name, task, description, event,
                // objective; the asserts below match each one to its node.
                string[] texts = { "Old group", "Old quest", "Old task", "Old description", "Old event", "Old objective" };
                w.Write(texts.Length);
                foreach (string text in texts) UnicodeString(w, text);
            }

            Quest quest = TestUtil.ReadQuest(path);

            Assert.Equal(3, quest.GetVersion());
            Assert.Equal(77u, quest.GetUid());
            Assert.Equal("Old quest", quest.GetName(Language.enUS));
            QuestNode_Task task = quest.GetTasks()[0];
            Assert.Equal(300u, task.GetUid());
            // Task flags of 0 read back as not a blocker.
            Assert.False(task.GetIsBlocker());
            // A task's description is prefixed with its 1-based number.
            Assert.Equal("[1] Old task", task.Description(Language.enUS, "", ""));
            Assert.Equal("Old description", task.GetNodes()[0].Description(Language.enUS, "", ""));
            QuestNode onAccept = ((QuestNode_ScriptableContainer)task.GetNodes()[1]).GetNodes()[0];
            Assert.Equal("Old event", onAccept.Description(Language.enUS, "", ""));
            Assert.Equal("GiveMoney '50'", onAccept.Action(Language.enUS, "", ""));
            QuestNode objective = task.GetObjectives().GetNodes()[0];
            Assert.Equal("Old objective", objective.Description(Language.enUS, "", ""));
            Assert.Equal("HasMoney > '25'", objective.Condition(Language.enUS, "", ""));
            // Task names are listed from version 3 on; objectives need uids (version 4).
            Assert.Equal(new List<string> { "", "[1] Old task" }, QuestUtil.GetTaskNamesFromFile(path, Language.enUS));
            Assert.Null(QuestUtil.GetObjectiveNamesFromFile(path, Language.enUS, 300));
        }

        [Fact]
        public void QuestLookUps_NameTasksAndObjectives_AndPreferTheModsCopy()
        {
            string game = TestUtil.TempDir();
            TestUtil.WriteQuest(TestUtil.TwoTaskQuest(), Path.Combine(game, "resources/quests/q.qst"));
            // The mod copy has a single task with the same uid 100 but different text, so the text
            // shows which file was read.
            Quest modQuest = new Quest(1);
            modQuest.AddTask(100).SetText(Language.enUS, "Modded way");
            TestUtil.WriteQuest(modQuest, Path.Combine(game, "mods/m/resources/quests/q.qst"));

            // An empty mod name resolves to the base resources folder.
            string path = QuestUtil.GetFilePath(game, "", "quests/q.qst");
            Assert.Equal(Path.Combine(game, "mods/m/resources/quests/q.qst"), QuestUtil.GetFilePath(game, "m", "quests/q.qst"));
            // A mod without its own copy falls back to the base path.
            Assert.Equal(path, QuestUtil.GetFilePath(game, "other", "quests/q.qst"));
            Assert.Equal("[1] Modded way", QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(game, "m", "quests/q.qst"), Language.enUS, 100));

            // The task list starts with an empty entry, followed by the numbered names.
            Assert.Equal(new List<string> { "", "[1] Find the way", "[2] Go home" }, QuestUtil.GetTaskNamesFromFile(path, Language.enUS));
            Assert.Equal(new List<string> { "[1] Find the key", "[2] Open the door" }, QuestUtil.GetObjectiveNamesFromFile(path, Language.enUS, 100));
            Assert.Equal(200u, QuestUtil.GetTaskUidFromFile(path, "[2] Go home"));
            // An empty name maps to uid 0.
            Assert.Equal(0u, QuestUtil.GetTaskUidFromFile(path, ""));

            string taskName, objectiveName;
            // Uids 100 and 12 are turned into names, and the names are then turned back into the
            // same uids.
            Assert.True(QuestUtil.GetTaskObjectiveNameFromFile(path, Language.enUS, 100, 12, out taskName, out objectiveName));
            Assert.Equal("[1] Find the way", taskName);
            Assert.Equal("[2] Open the door", objectiveName);
            uint taskUid, objectiveUid;
            Assert.True(QuestUtil.GetTaskObjectiveUidFromFile(path, taskName, objectiveName, out taskUid, out objectiveUid));
            Assert.Equal(100u, taskUid);
            Assert.Equal(12u, objectiveUid);
        }

        [Fact]
        public void MissingQuestFile_GivesEmptyNamesAndNullLists()
        {
            string path = Path.Combine(TestUtil.TempDir(), "none.qst");
            // A missing file is never opened, so the lookups return "" or null instead of
            // throwing.
            Assert.False(new Utility.GameReader(path).IsOpen());
            Assert.Equal("", QuestUtil.GetTaskNameFromFile(path, Language.enUS, 5));
            Assert.Null(QuestUtil.GetTaskNamesFromFile(path, Language.enUS));
            Assert.Null(QuestUtil.GetObjectiveNamesFromFile(path, Language.enUS, 5));
            // With no file to read, the task is described as '?'.
            Assert.Equal("OnQuestTask 'none.qst', '?', 'True'", new ScriptableCondition_OnQuestTask(path, 5, true).GetDescription(Language.enUS, "", ""));
        }

        [Fact]
        public void SavedObjective_ShowsItsNumber_AndOkayWithoutChangeKeepsIt()
        {
            string game = TestUtil.TempDir();
            TestUtil.WriteQuest(TestUtil.TwoTaskQuest(), Path.Combine(game, "resources/quests/q.qst"));
            ScriptableCondition_HasQuestObjective condition = new ScriptableCondition_HasQuestObjective("quests/q.qst", 100, 11, true);

            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[1] Find the key', 'True'", condition.GetDescription(Language.enUS, game, ""));
            // Getting and then setting the properties without any change keeps both uids, so the
            // description is the same.
            condition.SetEditableProperties(Language.enUS, game, "", condition.GetEditableProperties(Language.enUS, game, ""));
            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[1] Find the key', 'True'", condition.GetDescription(Language.enUS, game, ""));

            TestUtil.Drive(() => Editor.SpawnConditionEditor(condition, game, "", Language.enUS, new string[0]), form =>
            {
                BrightIdeasSoftware.ObjectListView list = TestUtil.Find<BrightIdeasSoftware.ObjectListView>(form, "listProperties");
                // Cells are clicked without being edited before Okay, and the saved numbers still
                // hold afterwards.
                TestUtil.ClickCell(list, 1, 1);
                TestUtil.ClickCell(list, 2, 1);
                TestUtil.Click(form, "buttonOkay");
            });
            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[1] Find the key', 'True'", condition.GetDescription(Language.enUS, game, ""));
        }

        [Fact]
        public void TaskOrObjectiveNoLongerInTheFile_HasNoName_AndOkayWithoutChangeClearsIt()
        {
            string game = TestUtil.TempDir();
            TestUtil.WriteQuest(TestUtil.TwoTaskQuest(), Path.Combine(game, "resources/quests/q.qst"));
            // Objective 13 and task 300 are not in the fixture.
            ScriptableCondition_HasQuestObjective objective = new ScriptableCondition_HasQuestObjective("quests/q.qst", 100, 13, true);
            ScriptableCondition_OnQuestTask task = new ScriptableCondition_OnQuestTask("quests/q.qst", 300, true);

            // The missing objective is shown as '[All]' and the missing task as '?', both before
            // and after the unchanged set.
            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[All]', 'True'", objective.GetDescription(Language.enUS, game, ""));
            Assert.Equal("OnQuestTask 'q.qst', '?', 'True'", task.GetDescription(Language.enUS, game, ""));
            objective.SetEditableProperties(Language.enUS, game, "", objective.GetEditableProperties(Language.enUS, game, ""));
            task.SetEditableProperties(Language.enUS, game, "", task.GetEditableProperties(Language.enUS, game, ""));
            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[All]', 'True'", objective.GetDescription(Language.enUS, game, ""));
            Assert.Equal("OnQuestTask 'q.qst', '?', 'True'", task.GetDescription(Language.enUS, game, ""));
        }

        [Fact]
        public void NewQuestObjectiveCondition_TakesTaskAndObjectiveFromTheChosenFile()
        {
            string game = TestUtil.TempDir();
            TestUtil.WriteQuest(TestUtil.TwoTaskQuest(), Path.Combine(game, "resources/quests/q.qst"));
            ScriptableCondition_HasQuestObjective condition = new ScriptableCondition_HasQuestObjective();
            Property[] properties = condition.GetEditableProperties(Language.enUS, game, "");
            properties[0].Value = "quests/q.qst";
            // The choices for each property are worked out from the properties array, so the file
            // must be set first and the task before the objective. Choice 1 resolves to "[1] Find
            // the way" for the task and "[2] Open the door" for the objective.
            properties[1].Value = condition.GetChoices(Language.enUS, game, "", properties[1], properties)[1];
            properties[2].Value = condition.GetChoices(Language.enUS, game, "", properties[2], properties)[1];

            condition.SetEditableProperties(Language.enUS, game, "", properties);

            Assert.Equal("HasQuestObjective 'q.qst', '[1] Find the way', '[2] Open the door', 'True'", condition.GetDescription(Language.enUS, game, ""));
        }
    }
}
