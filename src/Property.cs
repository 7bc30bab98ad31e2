/*
 * Wraps one editable value with its name and description, and marks it as a plain value, an asset
 * path with a file filter, or a choice. A List<string> value can be split into SubProperty items
 * for element-by-element editing with MakeSubproperties, then folded back with ApplySubproperties.
 * While the value is split, ValueStr shows the element count.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// One element of a list-valued Property. It keeps its position and text until the parent
    /// rebuilds the list.
    /// </summary>
    public class SubProperty
    {
        private Property parent;
        private int index;
        private string data;

        public SubProperty(Property _parent, int _index, string _data)
        {
            parent = _parent;
            index = _index;
            data = _data;
        }
        public Property Parent { get { return parent; } }
        public int Index { get { return index; } set { index = value; } }
        public string Data { get { return data; } set { data = value; } }

        [Obfuscation(Feature = "symbolrenaming")]
        public string Name
        {
            // Positions are shown one-based, so index 0 is named "1".
            get { return (index + 1).ToString(); }
        }

        [Obfuscation(Feature = "symbolrenaming")]
        public string ValueStr()
        {
            return data;
        }
    }

    public class Property
    {
		public enum PropertyType
		{
			Value,
			Asset,
			Choice,
		}
		
        private string name;
        private string desc;
        private object val;
        private List<string> choices;
        private string asset;
        private List<SubProperty> subProperties;
		private PropertyType type;

        /// <summary>
        /// Does nothing unless the value is a List&lt;string&gt;. Each call builds a fresh set of
        /// items from the current list, which drops any earlier edits that were not applied.
        /// </summary>
        public void MakeSubproperties()
        {
			if(val is List<string>)
			{
				List<string> list = (List<string>)val;
				subProperties = new List<SubProperty>();
				for (int i = 0; i < list.Count; i++)
				{
					subProperties.Add(new SubProperty(this, i, list[i]));
				}
			}
		}
			
		/// <summary>
		/// Copies each item's Data, in item order, into a new list that replaces the value, then
		/// clears the items so that ValueStr and Subproperties reflect the list again. Without a
		/// prior MakeSubproperties it does nothing.
		/// </summary>
		public void ApplySubproperties()
		{
			if(subProperties != null)
			{
				List<string> list = new List<string>();

				for(int i = 0; i < subProperties.Count; i++)
				{
					list.Add(subProperties[i].Data);
				}

				val = list;
				
				subProperties = null;
			}
		}

        public Property(string _name, string _desc, object _val)
        {
            name = _name;
            desc = _desc;
            val = _val;
            choices = null;
            asset = null;
			subProperties = null;
			type = PropertyType.Value;
		}
		
        public Property(string _name, string _desc, object _val, string _asset)
        {
            name = _name;
            desc = _desc;
            val = _val;
            choices = null;
            asset = _asset;
			subProperties = null;
			type = PropertyType.Asset;
		}
		
		public Property(string _name, string _desc, object _val, PropertyType _type)
		{
			name = _name;
			desc = _desc;
			val = _val;
			choices = null;
			asset = null;
			subProperties = null;
			type = _type;
		}

		/// <summary>
		/// A choice list given here keeps the type Value. Only the constructor that takes a
		/// PropertyType sets Choice, as the quest task conditions do for their task name.
		/// </summary>
		public Property(string _name, string _desc, object _val, List<string> _choices)
        {
            name = _name;
            desc = _desc;
            val = _val;
            choices = _choices;
            asset = null;
			subProperties = null;
			type = PropertyType.Value;
		}

		[Obfuscation(Feature = "symbolrenaming")]
		public string Name { get { return name; } set { name = value; } }
		public string Desc { get { return desc; } set { desc = value; } }
		public object Value { get { return val; } set { val = value; } }
		public PropertyType Type { get { return type; } }

		/// <summary>
		/// Names only bool, string, int, uint and float. Any other value, including a list, gives
		/// an empty string.
		/// </summary>
		public string TypeStr()
		{
			if (val is bool) { return "bool"; }
			else if (val is string) { return "string"; }
			else if (val is int) { return "int"; }
			else if (val is uint) { return "uint"; }
			else if (val is float) { return "float"; }
			else { return ""; }
		}

        [Obfuscation(Feature = "symbolrenaming")]
		public string ValueStr()
		{
			// Bools print as TRUE or FALSE. While the value is split into items, the text is the
			// count in brackets, for example "[3]" for three items.
			if (val is bool) { return ((bool)val) ? "TRUE" : "FALSE"; }
			else if (subProperties != null) { return string.Format("[{0}]", subProperties.Count); }
			else { return val.ToString(); }
		}
		
		public string Asset { get { return asset; } set { asset = value; } }
		public List<string> Choices { get { return choices; } set { choices = value; } }
		public List<SubProperty> Subproperties { get { return subProperties; } }
	}
}
