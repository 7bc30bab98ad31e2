/*
 * A condition comparing the player's level with a required value through the inherited comparison,
 * which both constructors set to greater-or-equal. The second constructor also presets the level.
 * The level and comparator are edited as two properties read back by position, and the level is
 * serialized as an unsigned 32-bit value after the base data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_IsLevel : ScriptableCondition
	{
		#region Variables
		private uint level = 0;
		#endregion
		
		#region Functions
		public ScriptableCondition_IsLevel() : base(Type.IsLevel) {
			comparison = Comparison.GreaterEqual;
		}

		public ScriptableCondition_IsLevel(uint _level) : base(Type.IsLevel) {
			comparison = Comparison.GreaterEqual;
			level = _level;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("IsLevel {0} '{1}'", GetComparisonDescription(comparison), level);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("IsLevel", "Required player level.", level),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// The property must hold a boxed uint; another numeric type fails to unbox.
			level = (uint)properties[0].Value;
			comparison = GetComparisonFromString((string)properties[1].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			level = reader.ReadUInt32();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteUInt32(level);
		}
		#endregion
	}
}
