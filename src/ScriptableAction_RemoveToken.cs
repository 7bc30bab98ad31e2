/*
 * A scripted action that removes a named token from the player, per its property text. The token
 * name is its only field: the editor edits it as TokenName, and it is serialized as a single
 * string after the base class's data.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableAction_RemoveToken : ScriptableAction
	{
		#region Variables
		private string token = "";
		#endregion
		
		#region Functions
		public ScriptableAction_RemoveToken() : base(Type.RemoveToken) {
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			// A blank token name is shown as '?'.
			return String.Format("RemoveToken '{0}'", token != "" ? token : "?");
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("TokenName", "Name of the token to remove from the player.", token),
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			token = (string)properties[0].Value;
		}
		
		public override void Read(GameReader reader) {
			base.Read(reader);

			// Must stay in step with Write: the string follows whatever base.Read consumes.
			token = reader.ReadString();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(token);
		}
		#endregion
	}
}
