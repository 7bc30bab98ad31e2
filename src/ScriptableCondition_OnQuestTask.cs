/*
 * A condition on whether the player is on a given task of a quest. The task is stored as a uint id
 * but edited by name. GetEditableProperties and GetDescription look the name up in the quest file
 * for the chosen language, SetEditableProperties maps the chosen name back to an id, and
 * GetChoices lists the task names offered for the Task property.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    /// <summary>
    /// A condition for a scriptable event. Checks whether the player is or is not on the given quest task.
    /// </summary>
    public class ScriptableCondition_OnQuestTask : ScriptableCondition, PropertyChoiceInterface
    {
        private uint task;
        private string quest = "";
        private bool on = true;

        public ScriptableCondition_OnQuestTask() : base(Type.OnQuestTask)
        {
			resourceType = "qst";
		}
        public ScriptableCondition_OnQuestTask(string questName, uint questTask, bool onTask) : base(Type.OnQuestTask)
        {
            resourceType = "qst";
            quest = questName;
            task = questTask;
            on = onTask;
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
			string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
			// An empty name from the lookup is shown as '?'.
			if (taskName == "")
            {
				taskName = "?";
			}
			
			return string.Format("OnQuestTask '{0}', '{1}', '{2}'",
			                     quest == "" ? "?" : Path.GetFileName(quest),
			                     taskName,
			                     on);
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
		{
			string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
			
			Property[] properties =
			new Property[]
			{
				new Property("QuestFile", "Quest file to check.", quest, "*.qst"),
				new Property("Task", "Task to check.", taskName, Property.PropertyType.Choice),
				new Property("OnTask", "TRUE: Player must be on the quest task.\nFALSE: Player must not be on the quest task.", on),
			};
			
			return properties;
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
		{
			quest = (string)properties[0].Value;
			// The quest is assigned first, so the task name is resolved against the newly chosen
			// quest file rather than the previous one.
			task = QuestUtil.GetTaskUidFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), (string)properties[1].Value);
			on = (bool)properties[2].Value;
		}

		/// <summary>
		/// The field order must match Write: base data, quest path, task id, flag.
		/// </summary>
		public override void Read(Utility.GameReader reader)
		{
			base.Read(reader);
			quest = reader.ReadString();
			task = reader.ReadUInt32();
			on = reader.ReadBool();
		}
		
		public override void Write(Utility.GameWriter writer)
		{
			base.Write(writer);
			writer.WriteString(quest);
			writer.WriteUInt32(task);
			writer.WriteBool(on);
		}

		/// <summary>
		/// Reads the quest path from the properties being edited rather than from the stored field,
		/// so the list follows an unsaved quest change. Returns null while no quest is set.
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
