/*
 * A condition on how many copies of an item record the player holds, compared with the inherited
 * operator and optionally counting only complete items. The editor works on four properties in a
 * fixed order that SetEditableProperties reads back by index. Read and Write handle the record
 * path, count and flag in that same order after the base data.
 */
using System;
using System.IO;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasItem : ScriptableCondition
	{
		#region Variables
		private uint count = 0;
		private string dbr = "";
		private bool complete = true;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasItem() : base(Type.HasItem) {
			resourceType = "dbr";
			comparison = Comparison.GreaterEqual;
			version = 1;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			// Only the file name of the record path is shown, so 'a/b/c.dbr' appears as 'c.dbr';
			// an empty path shows '?'.
			return String.Format("HasItem '{0}', {1} '{2}' '{3}'",
					                    dbr != "" ? Path.GetFileName(dbr) : "?",
					                    GetComparisonDescription(comparison), count, complete
			                    );
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("ItemRecord", "Item record to check.", dbr, "*.dbr"),
				new Property("ItemCount", "Required number of items.", count),
				new Property("CompleteOnly", "TRUE: Only complete items are counted.", complete),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			dbr = (string)properties[0].Value;
			// The boxed value must be a uint; any other type throws on unboxing.
			count = (uint)properties[1].Value;
			complete = (bool)properties[2].Value;
			comparison = GetComparisonFromString((string)properties[3].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			dbr = reader.ReadString();
			count = reader.ReadUInt32();
			complete = reader.ReadBool();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteString(dbr);
			writer.WriteUInt32(count);
			writer.WriteBool(complete);
		}
		#endregion
	}
}
