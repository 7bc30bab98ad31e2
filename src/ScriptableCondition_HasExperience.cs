/*
 * A condition comparing the player's experience against a stored amount, using the comparison
 * operator held by the base class. The editor exposes the amount and the comparator as two
 * properties, and SetEditableProperties reads them back by position. Only the amount is serialized
 * here, as an unsigned 32-bit value after the base data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasExperience : ScriptableCondition
	{
		#region Variables
		private uint amount = 0;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasExperience() : base(Type.HasExperience) {
			// New conditions default to 'at least the amount'.
			comparison = Comparison.GreaterEqual;
		}
		
		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("HasExperience {0} '{1}'", GetComparisonDescription(comparison), amount);
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			
			return new Property[] {
				new Property("Experience", "Amount of experience required.", amount),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			amount = (uint)properties[0].Value;
			comparison = GetComparisonFromString((string)properties[1].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			amount = reader.ReadUInt32();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteUInt32(amount);
		}
		#endregion
	}
}
