/*
 * A condition on how many proxies from a list of eligible records the player has killed, checked
 * with the inherited comparison. The record list and kill count are editable properties. On disk
 * they are a signed entry count, each record path, and the unsigned kill count, following the base
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Utility;

namespace Common
{
	public class ScriptableCondition_HasKilledProxy : ScriptableCondition
	{
		#region Variables
		private List<string> proxyNames = new List<string>();
		private uint count = 0;
		#endregion
		
		#region Functions
		public ScriptableCondition_HasKilledProxy() : base(Type.HasKilledProxy) {
			resourceType = "dbr";
			comparison = Comparison.GreaterEqual;
		}

		public override string GetDescription(Language language, string workingDir, string modName) {
			string proxyList = "";

			// Entries are reduced to file names and joined with '|', for example 'a.dbr|b.dbr'; an
			// empty list gives '?'.
			for (int i = 0; i < proxyNames.Count; i++) {
				if (i > 0)
					proxyList += "|";

				proxyList += Path.GetFileName(proxyNames[i]);
			}

			return String.Format("HasKilledProxy '{0}', {1} '{2}'", proxyList != "" ? proxyList : "?", GetComparisonDescription(comparison), count);
		}

		public override Property[] GetEditableProperties(Language language, string workingDir, string modName) {
			return new Property[] {
				new Property("ProxyRecords", "Eligible proxy records.", proxyNames, "*.dbr"),
				new Property("KillCount", "Required number of proxies killed.", count),
				new Property("Comparator", "", GetComparisonDescription(comparison), GetComparisonChoices())
			};
		}
		
		public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties) {
			// Keeps the list object supplied by the property, not a new one.
			proxyNames = (List<string>)properties[0].Value;
			count = (uint)properties[1].Value;
			comparison = GetComparisonFromString((string)properties[2].Value);
		}

		public override void Read(GameReader reader) {
			base.Read(reader);

			// This local count is the number of names to read and shadows the field; the kill
			// count goes to this.count afterwards.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				proxyNames.Add(reader.ReadString());
			}

			this.count = reader.ReadUInt32();
		}

		public override void Write(GameWriter writer) {
			base.Write(writer);

			writer.WriteInt32(proxyNames.Count);
			foreach (string proxyName in proxyNames) {
				writer.WriteString(proxyName);
			}

			writer.WriteUInt32(count);
		}
		#endregion
	}
}
