/*
 * A condition comparing the player's money against a stored amount with the inherited comparison,
 * defaulting to at least that amount. The amount and comparator are edited as two properties read
 * back by position. The amount is serialized as one unsigned 32-bit value after the base data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasMoney : ScriptableCondition
	{
		#region Variables
		private uint amount = 0;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasMoney() : base(Type.HasMoney) {
			comparison = Comparison.GreaterEqual;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("HasMoney {0} '{1}'", GetComparisonDescription(comparison), amount);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("MoneyAmount", "Amount of money required.", amount),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// The property must hold a boxed uint, or unboxing throws.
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
