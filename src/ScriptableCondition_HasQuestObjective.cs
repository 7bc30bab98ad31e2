/*
 * A condition on whether a given objective of a task in a quest file is satisfied, or not
 * satisfied when the flag is false. Task and objective are stored as uids but shown and edited as
 * names. GetDescription and GetEditableProperties look the names up in the quest file, GetChoices
 * lists candidate names for the two choice properties, and SetEditableProperties turns the chosen
 * names back into uids. Every lookup resolves the quest path through QuestUtil.GetFilePath using
 * the working directory and mod name.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasQuestObjective : ScriptableCondition, PropertyChoiceInterface
	{
		#region Variables
		private uint taskUid = 0, objectiveUid = 0;
		private string questFile = "";
		private bool satisfied = true;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasQuestObjective() : base(Type.HasQuestObjective) {
			resourceType = "qst";
			version = 1;
		}

		public ScriptableCondition_HasQuestObjective(string _questFile, uint _taskUid, uint _objectiveUid, bool _satisfied) : base(Type.HasQuestObjective) {
			resourceType = "qst";
			version = 1;
			questFile = _questFile;
			taskUid = _taskUid;
			objectiveUid = _objectiveUid;
			satisfied = _satisfied;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			string taskName;
			string objectiveName;

			QuestUtil.GetTaskObjectiveNameFromFile(QuestUtil.GetFilePath(workingDir, modName, questFile), language, taskUid, objectiveUid, out taskName, out objectiveName);
			// A missing task name shows as '?'; an empty objective name shows as '[All]' below.
			if (taskName == "")
				taskName = "?";
			
			return String.Format("HasQuestObjective '{0}', '{1}', '{2}', '{3}'", 
			                     questFile != "" ? Path.GetFileName(questFile) : "?",
			                     taskName != "" ? taskName : "?",
			                     objectiveName != "" ? objectiveName : "[All]",
			                     satisfied
			                    );
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			string taskName;
			string objectiveName;

			QuestUtil.GetTaskObjectiveNameFromFile(QuestUtil.GetFilePath(workingDir, modName, questFile), language, taskUid, objectiveUid, out taskName, out objectiveName);

			return new Property[] {
				new Property("Quest", "Quest file to check.", questFile, "*.qst"),
				new Property("Task", "Task to check.", taskName, Property.PropertyType.Choice),
				new Property("Objective", "Objective to check.", objectiveName, Property.PropertyType.Choice),
				new Property("Satisfied", "TRUE: Objective must be satisfied.\nFALSE: Objective must not be satisfied.", satisfied),
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			questFile = (string)properties[0].Value;
			// Satisfied is read from index 3 because indices 1 and 2 hold names, which are
			// converted to uids together below.
			satisfied = (bool)properties[3].Value;

			// Task and objective are edited by name and stored as uids looked up in the chosen
			// quest file, the one GetChoices listed them from.
			QuestUtil.GetTaskObjectiveUidFromFile(QuestUtil.GetFilePath(workingDir, modName, questFile), (string)properties[1].Value, (string)properties[2].Value, out taskUid, out objectiveUid);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			questFile = reader.ReadString();
			taskUid = reader.ReadUInt32();
			// The objective uid is read only when version is exactly 1 after base.Read; otherwise
			// objectiveUid keeps its current value, which is 0 on a new instance.
			if (version == 1) 
				objectiveUid = reader.ReadUInt32();
			satisfied = reader.ReadBool();

			// Write always emits the objective uid, so the instance is marked version 1 to match.
			version = 1;
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(questFile);
			writer.WriteUInt32(taskUid);
			writer.WriteUInt32(objectiveUid);
			writer.WriteBool(satisfied);
		}

		public List<string> GetChoices(Language language, string workingDir, string modName, Property property, Property[] properties) {
			string file = (string)properties[0].Value;
			// Without a quest file, and for any property other than Task or Objective, no list is
			// given and null is returned.
			if (file != "") {
				if (property.Name == "Task") {
					return QuestUtil.GetTaskNamesFromFile(QuestUtil.GetFilePath(workingDir, modName, file), language);
				}
				else if (property.Name == "Objective") {
					// Objective names depend on the task, so the task name currently in property 1
					// is first resolved to its uid.
					uint taskUid = QuestUtil.GetTaskUidFromFile(QuestUtil.GetFilePath(workingDir, modName, file), (string)properties[1].Value);
					return QuestUtil.GetObjectiveNamesFromFile(QuestUtil.GetFilePath(workingDir, modName, file), language, taskUid);
				}
			}

			return null;
		}
		#endregion
	}
}
