/*
 * A condition on whether the player is on a quest. It is edited as a quest file path and a flag,
 * and stored as those two values after the base condition data.
 */
using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// A condition for a scriptable event. Checks whether the player is or is not on the given quest.
    /// </summary>
    public class ScriptableCondition_OnQuest : ScriptableCondition
    {
        private string quest = "";
        private bool on = true;

        public ScriptableCondition_OnQuest() : base(Type.OnQuest)
        {
			resourceType = "qst";
		}
		
		/// <summary>
		/// Shows only the file name and the flag as .NET formats it; for example, "quests/a.qst"
		/// and true give "OnQuest 'a.qst', 'True'".
		/// </summary>
		public override string GetDescription(Language language, string workingDir, string modName)
		{
			return string.Format("OnQuest '{0}', '{1}'",
				quest != "" ? Path.GetFileName(quest) : "?",
				on);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
		{
			Property[] properties =
			new Property[]
			{
				new Property("QuestFile", "Quest file to check.", quest, "*.qst"),
				new Property("OnQuest", "TRUE: Player must be on the quest.\nFALSE: Player must not be on the quest.", on),
			};
			
			return properties;
		}
		
		/// <summary>
		/// Reads by position, so the array must follow the order GetEditableProperties returns:
		/// quest path, then flag.
		/// </summary>
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
		{
			quest = (string)properties[0].Value;
			on = (bool)properties[1].Value;
		}

		public override void Read(Utility.GameReader reader)
		{
			base.Read(reader);
			quest = reader.ReadString();
			on = reader.ReadBool();
		}
		
		public override void Write(Utility.GameWriter writer)
		{
			base.Write(writer);
			writer.WriteString(quest);
			writer.WriteBool(on);
		}
	}
}
