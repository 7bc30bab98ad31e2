/*
 * An internal condition on whether the NPC has talked to the player before, as the property text
 * puts it, or has never done so when the flag is false. The flag starts false unless given to the
 * second constructor. It is edited as one boolean property and stored as a single bool after the
 * base data.
 */
using System;

using Utility;

namespace Common
{
	internal class ScriptableCondition_KnowsPlayer : ScriptableCondition
	{
		#region Variables
		private bool known = false;
		#endregion
		
		#region Functions
		public ScriptableCondition_KnowsPlayer() : base(Type.KnowsPlayer) {
		}

		public ScriptableCondition_KnowsPlayer(bool knowsPlayer) : base(Type.KnowsPlayer) {
			known = knowsPlayer;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			return String.Format("KnowsPlayer '{0}'", known);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("KnowsPlayer", "TRUE: NPC must have previously talked to the player.\nFALSE: NPC must never have talked to the player.", known)
			};
		}

		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			known = (bool)properties[0].Value;
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			known = reader.ReadBool();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteBool(known);
		}
		#endregion
	}
}
