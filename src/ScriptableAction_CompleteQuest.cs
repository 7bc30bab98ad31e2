/*
 * Action that names a quest file to complete. The name can come from the second constructor, the
 * property editor or the game stream, where it follows the base fields.
 */
using System;
using Utility;

namespace Common
{
    /// <summary>
    /// Completes a quest immediately.
    /// </summary>
    public class ScriptableAction_CompleteQuest : ScriptableAction
    {
        private string quest = "";

        public ScriptableAction_CompleteQuest()
            : base(ScriptableAction.Type.CompleteQuest)
        {
            resourceType = "qst";
        }

        /// <summary>
        /// Sets the same resource type as the parameterless constructor, so both ways of creating
        /// the action behave alike.
        /// </summary>
        public ScriptableAction_CompleteQuest(string questName)
            : base(ScriptableAction.Type.CompleteQuest)
        {
            resourceType = "qst";
            this.quest = questName;
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // An empty name prints "?"; otherwise only the file part of the path is shown.
            return string.Format("CompleteQuest '{0}'", quest != "" ?
                System.IO.Path.GetFileName(quest) : "?");
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("QuestFile", "Quest file containing the task to complete.", quest, "*.qst")
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            quest = (string)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            // Must be read at the same position where Write emits it, right after the base data.
            this.quest = reader.ReadString();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteString(this.quest);
        }
    }
}
