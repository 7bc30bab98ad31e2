/*
 * A condition that checks the player's standing with a named faction against a signed level, using
 * the inherited comparison. Both constructors mark the instance as version 1, the layout that
 * stores the level, and the second one also prefills the faction and level. Serialized data is the
 * faction string, then a 32-bit signed level for version 1 or later.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasFaction : ScriptableCondition
	{
		#region Variables
		private int value = 0;
		private string faction = "";
		#endregion
		
		#region Functions
		public ScriptableCondition_HasFaction() : base(Type.HasFaction) {
			version = 1;
			comparison = Comparison.GreaterEqual;
		}

		public ScriptableCondition_HasFaction(string factionName, int factionLevel) : base(Type.HasFaction) {
			version = 1;
			faction = factionName;
			value = factionLevel;
			comparison = Comparison.GreaterEqual;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("HasFaction '{0}', {1} '{2}'", faction != "" ? faction : "?", GetComparisonDescription(comparison), value.ToString());
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("FactionName", "Faction to adjust.", faction),
				new Property("Value", "Required faction level.", value),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			faction = (string)properties[0].Value;
			// Unboxing needs a boxed int here; a value of another numeric type throws
			// InvalidCastException.
			value = (int)properties[1].Value;
			comparison = GetComparisonFromString((string)properties[2].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			faction = reader.ReadString();

			// Records whose version, as it stands after base.Read, is below 1 have no level
			// stored, so value falls back to 0 and nothing more is read.
			if (version >= 1)
				value = reader.ReadInt32();
			else
				value = 0;

			// Marks the instance as version 1, since Write always writes the level.
			version = 1;
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(faction);
			writer.WriteInt32(value);
		}
		#endregion
	}
}
