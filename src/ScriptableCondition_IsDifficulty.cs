/*
 * A condition comparing the game difficulty with a required level through the inherited
 * comparison. The editor shows the level as one of the names from GetCustomChoices and parses the
 * chosen name back into the enum. Read and Write store its numeric value as an unsigned 32-bit
 * integer after the base data.
 */
using System;
using System.Collections.Generic;

using Utility;

namespace Common
{
	public class ScriptableCondition_IsDifficulty : ScriptableCondition
	{
		#region Variables
		public enum Difficulty
		{
			Normal = 0,
			Epic = 1,
			Legendary = 2
		}

		private Difficulty difficulty = Difficulty.Normal;
		#endregion
		
		#region Functions
		public ScriptableCondition_IsDifficulty() : base(Type.IsDifficulty) {
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("IsDifficulty {0} '{1}'", GetComparisonDescription(comparison), difficulty);
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("IsDifficulty", "Difficulty level required.", difficulty.ToString(), GetCustomChoices()),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// Enum.Parse throws for a name that is not one of the enum members, so the choice list
			// must keep the same spellings.
			difficulty = (Difficulty)System.Enum.Parse(typeof(Difficulty), (string)properties[0].Value);
			comparison = GetComparisonFromString((string)properties[1].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			difficulty = (Difficulty)reader.ReadUInt32();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			// Stores the underlying number, so Epic is written as 1.
			writer.WriteUInt32((uint)difficulty);
		}

		public override List<string> GetCustomChoices() {
			return new List<string>(new string[] { "Normal", "Epic", "Legendary" });
		}
		#endregion
	}
}
