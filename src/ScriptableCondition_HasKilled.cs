/*
 * A condition on how many monsters from a list of eligible records the player has killed, checked
 * with the inherited comparison. The list and the required count are edited as properties. They
 * are stored as a signed entry count, each record path, then the unsigned kill count, all after
 * the base data.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasKilled : ScriptableCondition
	{
		#region Variables
		private List<string> monsterNames = new List<string>();
		private uint count = 0;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasKilled() : base(Type.HasKilled) {
			version = 1;
			resourceType = "dbr";
			comparison = Comparison.GreaterEqual;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			// File names are joined with '|', so 'x/a.dbr' and 'y/b.dbr' read as 'a.dbr|b.dbr'; an
			// empty list shows '?'.
			string monsterList = "";

			for (int i = 0; i < monsterNames.Count; i++) {
				if (i > 0)
					monsterList += "|";

				monsterList += Path.GetFileName(monsterNames[i]);
			}

			return String.Format("HasKilled '{0}', {1} '{2}'", monsterList != "" ? monsterList : "?", GetComparisonDescription(comparison), count);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("MonsterRecords", "Eligible monster records.", monsterNames, "*.dbr"),
				new Property("KillCount", "Required number of monsters killed.", count),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// Takes the list object held by the property rather than building a new one.
			monsterNames = (List<string>)properties[0].Value;
			count = (uint)properties[1].Value;
			comparison = GetComparisonFromString((string)properties[2].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			// The local count holds the entry count and shadows the field, hence this.count below;
			// names are appended to the current list.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				monsterNames.Add(reader.ReadString());
			}

			this.count = reader.ReadUInt32();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteInt32(monsterNames.Count);
			foreach (string monsterName in monsterNames) {
				writer.WriteString(monsterName);
			}

			writer.WriteUInt32(count);
		}
		#endregion
	}
}
