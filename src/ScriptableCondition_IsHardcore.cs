/*
 * A condition on whether the game runs in hardcore mode, or in normal mode when the flag is false.
 * The single flag defaults to true, is edited as one boolean property, and is stored as one bool
 * after the base data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_IsHardcore : ScriptableCondition
	{
		#region Variables
		private bool hardcore = true;
		#endregion
		
		#region Functions
		public ScriptableCondition_IsHardcore() : base(Type.IsHardcore) {
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("IsHardcore '{0}'", hardcore);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("IsHardcore", "TRUE: Hardcore mode required.\nFALSE: Normal mode required.", hardcore)
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// Unboxes property 0, which must hold a bool.
			hardcore = (bool)properties[0].Value;
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			hardcore = reader.ReadBool();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteBool(hardcore);
		}
		#endregion
	}
}
