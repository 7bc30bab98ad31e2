/*
 * A condition on whether the player has completed a given task of a quest, following the same
 * pattern as the on-task check but with a completion flag. The task is kept as a uint id. The
 * names shown in the description and the editor come from the quest file for the language, and the
 * name picked from GetChoices is turned back into an id when properties are applied.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    /// <summary>
    /// A condition for a scriptable event. Checks whether the player has or has not completed the given quest task.
    /// </summary>
    public class ScriptableCondition_QuestTaskComplete : ScriptableCondition, PropertyChoiceInterface
    {
        private uint task;
        private string quest = "";
        private bool complete = true;

        public ScriptableCondition_QuestTaskComplete() : base(Type.QuestTaskComplete)
        {
			resourceType = "qst";
		}
		
		/// <summary>
		/// Builds a complete condition directly from a quest path, task id and flag, without going
		/// through properties.
		/// </summary>
		public ScriptableCondition_QuestTaskComplete(string questName, uint questTask, bool taskComplete) : base(Type.QuestTaskComplete)
        {
            resourceType = "qst";
            quest = questName;
            task = questTask;
            complete = taskComplete;
        }

		public override string GetDescription(Language language, string workingDir, string modName)
		{
			string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
			// '?' replaces an empty name from the lookup.
			if (taskName == "")
            {
				taskName = "?";
			}
			
			return string.Format("QuestTaskComplete '{0}', '{1}', '{2}'",
			                     quest == "" ? "?" : Path.GetFileName(quest),
			                     taskName,
			                     complete);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
		{
			string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
			
			Property[] properties =
			new Property[]
			{
				new Property("QuestFile", "Quest file to check.", quest, "*.qst"),
				new Property("Task", "Task to check.", taskName, Property.PropertyType.Choice),
				new Property("TaskComplete", "TRUE: Player must have completed the quest task.\nFALSE: Player must not have completed the quest task.", complete),
			};
			
			return properties;
		}

		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
		{
			quest = (string)properties[0].Value;
			// Relies on properties[0] having been assigned just above, so the name is looked up in
			// the chosen quest file.
			task = QuestUtil.GetTaskUidFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), (string)properties[1].Value);
			complete = (bool)properties[2].Value;
		}

		/// <summary>
		/// Reads the quest path, task id and flag after the base data, in the order Write stores
		/// them.
		/// </summary>
		public override void Read(Utility.GameReader reader)
		{
			base.Read(reader);
			quest = reader.ReadString();
			task = reader.ReadUInt32();
			complete = reader.ReadBool();
		}
		
		public override void Write(Utility.GameWriter writer)
		{
			base.Write(writer);
			writer.WriteString(quest);
			writer.WriteUInt32(task);
			writer.WriteBool(complete);
		}

		/// <summary>
		/// Returns the task names of the quest currently entered in the first property, or null
		/// while that path is empty.
		/// </summary>
		public List<string> GetChoices(Language language, string workingDir, string modName, Property property, Property[] properties)
		{
			string value = (string)properties[0].Value;
			if (value != "")
			{
				return QuestUtil.GetTaskNamesFromFile(QuestUtil.GetFilePath(workingDir, modName, value), language);
			}
			else
			{
				return null;
			}
		}
	}
}
