/*
 * A condition comparing how often the player has used a quest item, identified by a .dbr record
 * path, against a required count. The comparison is edited as text picked from the base class's
 * choice list, then converted back when properties are applied.
 */
using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// A condition for a scriptable event. Compares how many times the player has used the given quest item.
    /// </summary>
    public class ScriptableCondition_UsedQuestItem : ScriptableCondition
    {
        private uint count;
        private string dbr = "";

        public ScriptableCondition_UsedQuestItem() : base(Type.UsedQuestItem)
        {
			resourceType = "dbr";
            // By default the use count must reach or pass the required number.
            comparison = Comparison.GreaterEqual;
		}

		public override string GetDescription(Language language, string workingDir, string modName)
		{
			// Example: "records/key.dbr" with count 3 gives "UsedQuestItem 'key.dbr', <comparison
			// text> '3'".
			return string.Format("UsedQuestItem '{0}', {1} '{2}'",
			                     dbr == "" ? "?" : Path.GetFileName(dbr),
			                     GetComparisonDescription(comparison),
                                 count);
		}
		
		public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
		{
			Property[] properties =
				new Property[]
				{
					new Property("ItemRecord", "Quest item record.", dbr, "*.dbr"),
					new Property("NumUsed", "Number of uses required.", count),
                    new Property("Comparator", "", 
                                 GetComparisonDescription(comparison), 
                                 GetComparisonChoices()),            
				};

			return properties;
		}

		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
		{
			dbr = (string)properties[0].Value;
			// The unbox to uint works because GetEditableProperties boxes count as a uint.
			count = (uint)properties[1].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[2].Value);
		}

		/// <summary>
		/// Only the record path and the count are read here, after the base data.
		/// </summary>
		public override void Read(Utility.GameReader reader)
		{
			base.Read(reader);
			dbr = reader.ReadString();
            count = reader.ReadUInt32();
		}
		
		public override void Write(Utility.GameWriter writer)
		{
			base.Write(writer);
			writer.WriteString(dbr);
            writer.WriteUInt32(count);
		}
	}
}
