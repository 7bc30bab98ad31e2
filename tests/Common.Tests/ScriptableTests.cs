/*
 * Checks every condition and action type the factories can create. Each one must describe itself,
 * keep that description after its editable properties are written back unchanged, and keep it
 * through Write and a Read from disk. Whole collections are round-tripped too, and records of
 * unknown or deprecated types must be dropped when read. An older HasFaction record layout, the
 * label picker for challenge level and the killed-faction choices are checked separately.
 */
using System;
using System.IO;
using Common;
using Utility;
using Xunit;

namespace Common.Tests
{
    public class ScriptableTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp folder, which
        /// is also passed as the folder argument to the property and description calls.
        /// </summary>
        private readonly string dir = TestUtil.TempDir();

        /// <summary>
        /// Writes to a fixed file in the test's folder and closes the writer before a reader opens
        /// the same path; each call overwrites the file that the previous call wrote.
        /// </summary>
        private T RoundTrip<T>(Action<GameWriter> write, Func<GameReader, T> read)
        {
            string path = Path.Combine(dir, "scriptable.bin");
            GameWriter writer = new GameWriter(path);
            write(writer);
            writer.Close();
            GameReader reader = new GameReader(path);
            T back = read(reader);
            reader.Close();
            return back;
        }

        /// <summary>
        /// Okay on an editor with nothing changed keeps the description, and Write/Read keeps it.
        /// </summary>
        private void CheckScriptable(ScriptableBase scriptable, Func<string> describe, Func<string> describeBack)
        {
            Property[] properties = scriptable.GetEditableProperties(Language.enUS, dir, "");
            string description = describe();
            Assert.NotEqual("", description);
            // Types with no editable properties return null and skip the edit step, so only the
            // disk round trip is checked for them.
            if (properties != null)
            {
                scriptable.SetEditableProperties(Language.enUS, dir, "", properties);
                Assert.Equal(description, describe());
            }
            Assert.Equal(description, describeBack());
        }

        [Fact]
        public void EveryConditionType_EditsWritesAndReadsBack()
        {
            int made = 0;
            ScriptableConditionCollection collection = new ScriptableConditionCollection();
            // Every enum value is covered, so adding a condition type changes the count of 30
            // asserted below.
            foreach (ScriptableCondition.Type type in Enum.GetValues(typeof(ScriptableCondition.Type)))
            {
                ScriptableCondition condition = ScriptableCondition.Create(type);
                Assert.NotNull(condition);
                Assert.Equal(type, condition.GetConditionType());
                CheckScriptable(condition, () => condition.GetDescription(Language.enUS, dir, ""),
                    () => RoundTrip(condition.Write, ScriptableCondition.Create).GetDescription(Language.enUS, dir, ""));
                collection.Add(condition);
                made++;
            }
            Assert.Equal(30, made);

            Func<GameReader, ScriptableConditionCollection> readCollection = r => { ScriptableConditionCollection c = new ScriptableConditionCollection(); c.Read(r); return c; };
            ScriptableConditionCollection back = RoundTrip(collection.Write, readCollection);
            Assert.Equal(30, back.GetCount());
            // The collection's operator was never set, so this checks that the default And
            // survives the round trip.
            Assert.Equal(ScriptableConditionOperator.And, back.GetOperator());
            string description = back.GetDescription(Language.enUS, dir, "");
            // Member descriptions are each wrapped in parentheses and joined with AND, in the
            // order they were added.
            Assert.StartsWith("(OnQuest '?', 'True') AND (QuestTaskComplete ", description);
            Assert.Equal(collection.GetDescription(Language.enUS, dir, "", true), back.GetDescription(Language.enUS, dir, "", true));

            // A hand-written record holds a count of 1, an Int32 of 0 and a type of 999 that no
            // condition has; the entry is dropped on read, so the collection describes as empty
            // and writes a count of zero.
            ScriptableConditionCollection unknown = RoundTrip(w => { w.WriteUInt32(1); w.WriteInt32(0); w.WriteInt32(999); }, readCollection);
            Assert.Equal("", unknown.GetDescription(Language.enUS, dir, ""));
            Assert.Equal(0u, RoundTrip(unknown.Write, r => r.ReadUInt32()));
        }

        [Fact]
        public void EveryActionType_EditsWritesAndReadsBack()
        {
            ScriptableActionCollection collection = new ScriptableActionCollection();
            foreach (ScriptableAction.Type type in Enum.GetValues(typeof(ScriptableAction.Type)))
            {
                ScriptableAction action = ScriptableAction.Create(type);
                // Deprecated types and OpenMerchantWindow have no class, so Create returns null
                // and they are left out of the collection.
                if (ScriptableAction.IsDeprecated(type) || type == ScriptableAction.Type.OpenMerchantWindow)
                {
                    Assert.Null(action);
                    continue;
                }
                Assert.Equal(type, action.GetActionType());
                CheckScriptable(action, () => action.GetDescription(Language.enUS, dir, ""),
                    () => RoundTrip(action.Write, ScriptableAction.Create).GetDescription(Language.enUS, dir, ""));
                collection.Add(action);
            }

            Func<GameReader, ScriptableActionCollection> readCollection = r => { ScriptableActionCollection c = new ScriptableActionCollection(); c.Read(r); return c; };
            ScriptableActionCollection back = RoundTrip(collection.Write, readCollection);
            Assert.Equal(collection.GetCount(), back.GetCount());
            // Action descriptions are joined with commas instead of AND.
            Assert.StartsWith("(BeginQuestTask '?', '?'), (CompleteQuest ", back.GetDescription(Language.enUS, dir, ""));

            // A record of a deprecated action type is dropped on read in the same way, so writing
            // the collection again gives a count of zero.
            ScriptableActionCollection deprecated = RoundTrip(w => { w.WriteUInt32(1); w.WriteInt32((int)ScriptableAction.Type.DEPRECATED_BeginQuest); }, readCollection);
            Assert.Equal("", deprecated.GetDescription(Language.enUS, dir, ""));
            Assert.Equal(0u, RoundTrip(deprecated.Write, r => r.ReadUInt32()));
        }

        [Fact]
        public void OldFactionRecord_EditedAndSaved_ReadsBackInStep()
        {
            // Two records are read in a row, so if the first record is read with the wrong length,
            // the second one comes out garbled.
            Func<GameReader, ScriptableCondition[]> readTwo = r => new[] { ScriptableCondition.Create(r), ScriptableCondition.Create(r) };
            ScriptableCondition[] old = RoundTrip(w =>
            {
                // Hand-written HasFaction record in an older layout (type, a byte of 0,
                // comparison, faction name), followed by a current HasToken record to check that
                // the reader stays in step.
                w.WriteInt32((int)ScriptableCondition.Type.HasFaction);
                w.WriteUInt8(0);
                w.WriteInt32((int)ScriptableCondition.Comparison.GreaterEqual);
                w.WriteString("Outlaws");
                new ScriptableCondition_HasToken().Write(w);
            }, readTwo);
            Assert.Equal("HasFaction 'Outlaws', >= '0'", old[0].GetDescription(Language.enUS, dir, ""));
            Property[] properties = old[0].GetEditableProperties(Language.enUS, dir, "");
            // Property 1 is the amount; after saving, the record is written in the current layout,
            // and both records must read back intact.
            properties[1].Value = 3;
            old[0].SetEditableProperties(Language.enUS, dir, "", properties);

            ScriptableCondition[] back = RoundTrip(w => { old[0].Write(w); old[1].Write(w); }, readTwo);

            Assert.Equal("HasFaction 'Outlaws', >= '3'", back[0].GetDescription(Language.enUS, dir, ""));
            Assert.Equal("HasToken '?', 'True'", back[1].GetDescription(Language.enUS, dir, ""));
        }

        [Fact]
        public void ChallengeLevel_IsPickedFromItsLabels()
        {
            ScriptableCondition_IsChallenge condition = new ScriptableCondition_IsChallenge();
            Property[] properties = condition.GetEditableProperties(Language.enUS, dir, "");
            // The default value has to be one of the offered labels.
            Assert.Contains((string)properties[0].Value, properties[0].Choices);

            // Picking the label "Epic Veteran" stores a level that describes as 'Epic' and maps
            // back to the same label on the next edit; the comparison is given as its symbol text.
            properties[0].Value = "Epic Veteran";
            properties[1].Value = ">=";
            condition.SetEditableProperties(Language.enUS, dir, "", properties);

            Assert.Equal("IsChallenge >= 'Epic'", condition.GetDescription(Language.enUS, dir, ""));
            Assert.Equal("Epic Veteran", condition.GetEditableProperties(Language.enUS, dir, "")[0].Value);
        }

        [Fact]
        public void EveryKilledFactionChoice_CanBePicked()
        {
            ScriptableCondition_HasKilledFaction condition = new ScriptableCondition_HasKilledFaction();
            // Each offered faction must be stored and described under the same name, while the
            // other fields keep their defaults of 'None' and >= 0.
            foreach (string faction in condition.GetCustomChoices())
            {
                Property[] properties = condition.GetEditableProperties(Language.enUS, dir, "");
                properties[0].Value = faction;
                condition.SetEditableProperties(Language.enUS, dir, "", properties);
                Assert.Equal("HasKilledFaction '" + faction + "', 'None', >= '0'", condition.GetDescription(Language.enUS, dir, ""));
            }
        }
    }
}
