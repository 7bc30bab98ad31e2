/*
 * A scripted action that plays one sound record, held as a path string. The editor reads and sets
 * it through a single SoundRecord property, and Read and Write store it as one string right after
 * the fields the base class handles.
 */
using System;

using Utility;

namespace Common
{
	public class ScriptableAction_PlaySound : ScriptableAction
	{
		#region Variables
		private string dbr = "";
		#endregion
		
		#region Functions
		public ScriptableAction_PlaySound() : base(Type.PlaySound) {
			resourceType = "dbr";
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			// An empty path shows as '?' in the description.
			return String.Format("PlaySound '{0}'", dbr != "" ? dbr : "?");
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("SoundRecord", "SoundPak record to play.", dbr, "*.dbr")
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			dbr = (string)properties[0].Value;
		}
		
		public override void Read(GameReader reader) {
			base.Read(reader);

			dbr = reader.ReadString();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(dbr);
		}
		#endregion
	}
}
