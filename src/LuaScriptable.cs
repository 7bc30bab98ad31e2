/*
 * Holds a Lua function call as the editor writes it: a function name, possibly with its parameter
 * list, and typed argument values. GetFunctionSignature checks the argument count against the
 * name's parameters to build display text. Read and Write move the call through the game's binary
 * reader and writer in one fixed field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// One argument value. Only the field that matches type is shown in a signature, but all four
    /// fields are stored.
    /// </summary>
    public class LuaArg
    {
        public enum Type
        {
            /// <summary>
            /// PlayerId and QuestGiverId carry no value of their own; GetFunctionSignature shows
            /// them as the placeholders {PlayerId} and {QuestGiverId}.
            /// </summary>
            PlayerId,
            QuestGiverId,
            Bool,
            Number,
            String,
            Nil,
        }

        public Type type;
        public bool boolValue;
        public float numberValue;
        public string stringValue;

        public LuaArg()
        {
            type = Type.Nil;
            boolValue = false;
            numberValue = 0;
            stringValue = "";
        }

        public LuaArg(LuaArg other)
        {
            type = other.type;
            boolValue = other.boolValue;
            numberValue = other.numberValue;
            stringValue = other.stringValue;
        }
    }

    public class LuaScriptable
    {
        public string functionName = "";
        public List<LuaArg> args = new List<LuaArg>();

        /// <summary>
        /// Counts the arguments the name declares and lists the arg values only when args has
        /// exactly that many; otherwise the list is replaced with '!'. Example: in "Obj.Sub:Fn(a,
        /// b)" the ':' at 7 comes after the '.' at 3, which adds one argument, and the two listed
        /// parameters add two more. Three args then print as Obj.Sub:Fn(1, TRUE, "x"), and any
        /// other count gives Obj.Sub:Fn(!).
        /// </summary>
        public string GetFunctionSignature()
        {
            string fn = functionName;
            int bracketL = fn.IndexOf('(');
            int bracketR = fn.IndexOf(')');

            int numArgs = 0;
            // A colon after the last dot is a Lua method call, whose receiver counts as one extra
            // argument. With neither character present both indexes are -1, and nothing is added.
            if (fn.LastIndexOf(':') > fn.LastIndexOf('.'))
            {
                numArgs++;
            }

            string display;
            // Without both brackets the whole name is displayed, and only the colon rule sets the
            // expected count.
            if (bracketL != -1 && bracketR != -1)
            {
                display = fn.Substring(0, bracketL);
                string paramString = fn.Substring(bracketL + 1, bracketR - bracketL - 1);
                paramString = paramString.Replace(" ", "");
                // "Foo()" takes no argument, as the Lua editor's rows for it show.
                if (paramString != "")
                {
                    numArgs += paramString.Split(new char[] { ',' }).Length;
                }
            }
            else
            {
                display = fn;
            }

            string signature = display + "(";
            if (args.Count == numArgs)
            {
                for (int i = 0; i < args.Count; i++)
                {
                    if (i > 0)
                    {
                        signature += ", ";
                    }

                    if (args[i].type == LuaArg.Type.Bool)
                    {
                        if (args[i].boolValue)
                        {
                            signature += "TRUE";
                        }
                        else
                        {
                            signature += "FALSE";
                        }
                    }
                    else if (args[i].type == LuaArg.Type.Number)
                    {
                        // Numbers use the current culture's default float formatting.
                        signature += args[i].numberValue.ToString();
                    }
                    else if (args[i].type == LuaArg.Type.String)
                    {
                        // String values are wrapped in quotes as they are, without escaping.
                        signature += "\"" + args[i].stringValue + "\"";
                    }
                    else if (args[i].type == LuaArg.Type.Nil)
                    {
                        signature += "Nil";
                    }
                    else if (args[i].type == LuaArg.Type.PlayerId)
                    {
                        signature += "{PlayerId}";
                    }
                    else if (args[i].type == LuaArg.Type.QuestGiverId)
                    {
                        signature += "{QuestGiverId}";
                    }
                    else
                    {
                        signature += "?";
                    }
                }
            }
            else
            {
                signature += "!";
            }
            signature += ")";

            return signature;
        }

        /// <summary>
        /// Reads the name, an argument count, then each argument's type, bool, float and string, in
        /// the exact order Write uses. The arguments are added to the current list rather than
        /// replacing it.
        /// </summary>
        public void Read(Utility.GameReader reader)
        {
            functionName = reader.ReadString();
            int numArgs = reader.ReadInt32();
            for (int i = 0; i < numArgs; i++)
            {
                LuaArg arg = new LuaArg();
                arg.type = (LuaArg.Type)reader.ReadInt32();
                arg.boolValue = reader.ReadBool();
                arg.numberValue = reader.ReadFloat();
                arg.stringValue = reader.ReadString();
                args.Add(arg);
            }
        }

        public void Write(Utility.GameWriter writer)
        {
            writer.WriteString(functionName);
            writer.WriteInt32(args.Count);
            for (int i = 0; i < args.Count; i++)
            {
                writer.WriteInt32((int)args[i].type);
                writer.WriteBool(args[i].boolValue);
                writer.WriteFloat(args[i].numberValue);
                writer.WriteString(args[i].stringValue);
            }
        }
    }
}
