/*
 * A condition that calls a Lua function and compares its result, using a comparison operator, with
 * an expected value of a chosen return type. The function name and arguments live in an inner
 * LuaScriptable. The properties expose them and the expected values, GetDescription turns them
 * into text, and Read and Write store them after the base condition's data.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class ScriptableCondition_LuaScript : ScriptableCondition
    {
        public enum Return
        {
            Bool,
            Number,
            String,
            Nil,
        }

        /// <summary>
        /// Only the expected value that matches returnType is used in the description, but all
        /// three are stored.
        /// </summary>
        protected Return returnType;
        protected float numberReturn;
        private LuaScriptable luaScriptable = new LuaScriptable();


        /// <summary>
        /// By default the result is compared for equality with TRUE.
        /// </summary>
        protected ScriptableCondition.Comparison returnComparison = Comparison.Equal;
        protected bool boolReturn = true;
        protected string stringReturn = "";

        public ScriptableCondition_LuaScript() : base(Type.LuaScript)
        {
            // Sets the base class version field to 1 for this condition type.
            version = 1;
        }

        public string FunctionName
        {
            get { return luaScriptable.functionName; }
            set { luaScriptable.functionName = value; }
        }

        public List<LuaArg> Args
        {
            // Returns the live argument list, so editing it changes this condition directly.
            get { return luaScriptable.args; }
        }

        public Return ReturnType
        {
            get { return returnType; }
            set { returnType = value; }
        }

		public ScriptableCondition.Comparison ReturnComparison
		{
			get { return returnComparison; }
			set { returnComparison = value; }
		}
		
		public bool BoolReturn
        {
            get { return boolReturn; }
            set { boolReturn = value; }
        }

        public float NumberReturn
        {
            get { return numberReturn; }
            set { numberReturn = value; }
        }

        public string StringReturn
        {
            get { return stringReturn; }
            set { stringReturn = value; }
        }

        /// <summary>
        /// Uses the full signature when a function name is set, and '?' otherwise. Example: the
        /// name "Foo(a)" with one Number argument of 2 and a Bool TRUE expectation gives "LuaScript
        /// 'Foo(2)' &lt;comparison text&gt; 'TRUE'". An empty expected string is shown as a pair of
        /// quotes so that it stays visible.
        /// </summary>
        public override string GetDescription(Language language, string workingDir, string modName)
        {
			string functionName;
			if(luaScriptable.functionName != "")
			{
				functionName = luaScriptable.GetFunctionSignature();
			}	
			else
			{
				functionName = "?";
			}

            if(returnType == Return.Bool)
            {
                if(boolReturn)
                {
                    return string.Format("LuaScript '{0}' {1} 'TRUE'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison));
                }
                else
                {
                    return string.Format("LuaScript '{0}' {1} 'FALSE'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison));
                }
            }
            else if(returnType == Return.Number)
            {
                return string.Format("LuaScript '{0}' {1} '{2}'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison), numberReturn);
            }
            else if(returnType == Return.String)
            {
                if(stringReturn != "")
                {
                    return string.Format("LuaScript '{0}' {1} '{2}'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison), stringReturn);
                }
                else
                {
                    return string.Format("LuaScript '{0}' {1} '\"\"'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison));
                }
            }
            else if(returnType == Return.Nil)
            {
                return string.Format("LuaScript '{0}' {1} 'Nil'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison));
            }
            else
            {
				return string.Format("LuaScript '{0}' {1} '?'", functionName, ScriptableCondition.GetComparisonDescription(returnComparison));
			}
		}

		/// <summary>
		/// The field order must match Write: base data, function name and arguments, comparison,
		/// return type, then the bool, number and string values.
		/// </summary>
		public override void Read(Utility.GameReader reader)
		{
			base.Read(reader);
            luaScriptable.Read(reader);
			returnComparison = (Comparison)reader.ReadInt32();
            returnType = (Return)reader.ReadInt32();
            boolReturn = reader.ReadBool();
            numberReturn = reader.ReadFloat();
            stringReturn = reader.ReadString();
		}
		
		public override void Write(Utility.GameWriter writer)
		{
			base.Write(writer);
			luaScriptable.Write(writer);
			writer.WriteInt32((int)returnComparison);
			writer.WriteInt32((int)returnType);
            writer.WriteBool(boolReturn);
            writer.WriteFloat(numberReturn);
            writer.WriteString(stringReturn);
		}
	}
}
