/*
 * A condition on whether the player has a named token, or does not have it when the flag is false.
 * Both fields are edited as properties read back by position. They are serialized as the token
 * string, then the flag, after the base data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasToken : ScriptableCondition
	{
		#region Variables
		private string token = "";
		private bool has = true;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasToken() : base(Type.HasToken) {
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			// An empty name shows as '?', followed by the flag as True or False.
			return String.Format("HasToken '{0}', '{1}'", token != "" ? token : "?", has);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("TokenName", "Name of the token to check.", token),
				new Property("HasToken", "TRUE: Player must have the token.\nFALSE: Player must not have the token.", has)
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			token = (string)properties[0].Value;
			has = (bool)properties[1].Value;
		}
		
		public override void Read(GameReader reader) {
			base.Read(reader);

			token = reader.ReadString();
			has = reader.ReadBool();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(token);
			writer.WriteBool(has);
		}
		#endregion
	}
}
