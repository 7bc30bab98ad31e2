/*
 * Indexes Lua function definitions and script text for the base game and for each mod folder, with
 * one Source per origin keyed by its name and the base game under the empty name. The constructor
 * parses a starting script in every source. Parse follows script.load calls recursively and
 * records each script's text and each function's file and position, which the getters then look up
 * by source name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using Utility;

namespace Common
{
    /// <summary>
    /// A tool for viewing lua functions and scripts.
    /// </summary>
    public class ScriptViewer
    {
        /// <summary>
        /// Where a definition was found: the script path as it is keyed in Source.scripts, and the
        /// tokenizer position read just after the 'function' keyword.
        /// </summary>
        public class FunctionInfo
        {
            public string file;
            public int location;
        }

        public class Source
        {
			public string name;
            /// <summary>
            /// Keys are display strings such as "Foo(a b)": the name plus the parameter tokens
            /// joined by single spaces.
            /// </summary>
            public Dictionary<string, FunctionInfo> functions = new Dictionary<string, FunctionInfo>();
            public Dictionary<string, string> scripts = new Dictionary<string, string>();
		}
		
        private string mainResourcePath;
		Dictionary<string, Source> sources = new Dictionary<string, Source>();

		public ScriptViewer(string buildPath, string scriptName)
        {
			// start with the main game source
            Source mainSource = new Source();
			mainSource.name = "";
			sources.Add("", mainSource);
			mainResourcePath = Path.Combine(buildPath, "resources");
			Parse(mainResourcePath, scriptName, mainSource);

			// then the mods
            DirectoryInfo modsDir = new DirectoryInfo(Path.Combine(buildPath, "mods"));
			// Each folder under mods becomes a source named after the folder, parsed from its own
			// resources folder with the same starting script.
			if(modsDir.Exists)
			{
				DirectoryInfo[] modDirs = modsDir.GetDirectories();
				foreach(DirectoryInfo modDir in modDirs)
				{
					Source source = new Source();
					source.name = modDir.Name;
					sources.Add(modDir.Name, source);
					string modResourcePath = Path.Combine(modDir.FullName, "resources");
					Parse(modResourcePath, scriptName, source);
				}
			}
		}

        /// <summary>
        /// For a mod source, a script missing from the mod falls back to the base game's copy.
        /// Example: mod "m" loading "a.lua" uses build/mods/m/resources/a.lua if it exists, else
        /// build/resources/a.lua, and that fallback path becomes the key. Loads found in the file
        /// are parsed after the whole file is tokenized, against the same resourcePath, so each
        /// nested load gets the same fallback.
        /// </summary>
        private void Parse(string resourcePath, string path, Source source)
        {
            string combinedPath = Path.Combine(resourcePath, path);

            // last path known to exist is resourcePath, but if this first combined path doesn't exist then...
            if (source.name != "" && !File.Exists(combinedPath))
            {
                // mods don't have to override the full scripts, just the functions that have been overridden for the mod.
                // find the full path in the main source in case there's nothing to override
                combinedPath = Path.Combine(mainResourcePath, path);
            }

            // Each path is parsed once per source, under the path it is read from, which also
            // stops loops between scripts that load each other.
            if (!source.scripts.ContainsKey(combinedPath))
            {
                List<string> scriptLoads = new List<string>();

                TextTokenizer tokenizer = new TextTokenizer(combinedPath);
                source.scripts.Add(combinedPath, tokenizer.GetText());

                string token;
                while ((token = tokenizer.GetToken()) != null)
                {
                    // A load is recorded only for the exact token sequence script.load ( path ),
                    // matched regardless of case. Quotes around the path are stripped.
                    if (token.ToLower() == "script.load")
                    {
                        if (tokenizer.GetToken() == "(")
                        {
                            string loadPath = tokenizer.GetToken();
                            loadPath = loadPath.Replace("\"", "");
                            if (tokenizer.GetToken() == ")")
                            {
                                scriptLoads.Add(loadPath);
                            }
                        }
                    }
                    else if (token.ToLower() == "function")
                    {
                        int location = tokenizer.GetPosition();

                        string functionName = tokenizer.GetToken();
                        if (functionName != null)
                        {
                            if (tokenizer.GetToken() == "(")
                            {
                                string parameterString;
                                List<string> parameters = new List<string>();

                                // Collects every token up to the closing bracket. If the text ends
                                // first, the function is still recorded with what was read.
                                do
                                {
                                    parameterString = tokenizer.GetToken();
                                    if (parameterString == ")")
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        parameters.Add(parameterString);
                                    }
                                } while (parameterString != null);

                                FunctionInfo f = new FunctionInfo();
                                f.file = combinedPath;
                                f.location = location;

								StringBuilder sb = new StringBuilder();
								sb.Append(functionName);
								sb.Append("(");
								for (int i = 0; i < parameters.Count; i++ )
								{
									if (i > 0)
									{
										sb.Append(" ");
									}
									sb.Append(parameters[i]);
								}
								sb.Append(")");
								string forwardDisplay = sb.ToString();

								// The first definition of a signature in a source wins. A script's
								// own functions are recorded before its loads are parsed, so its
								// definitions take precedence over those in the scripts it loads.
								if (!source.functions.ContainsKey(forwardDisplay))
								{
									source.functions.Add(forwardDisplay, f);
								}
							}
                        }
                    }
                }

                for (int i = 0; i < scriptLoads.Count; i++)
                {
                    Parse(resourcePath, scriptLoads[i], source);
                }
            }
        }

        /// <summary>
        /// Returns the sorted signature keys for the source, or an empty list for an unknown source
        /// name.
        /// </summary>
        public List<string> GetFunctionNames(string sourceName)
        {
            List<string> functionNames = new List<string>();

			Source source;
			if (sources.TryGetValue(sourceName, out source))
            {
				foreach (KeyValuePair<string, FunctionInfo> kvp in source.functions)
				{
                    functionNames.Add(kvp.Key);
				}
                functionNames.Sort();
			}

            return functionNames;
        }

        /// <summary>
        /// Returns null for an unknown source. For a known source the name must be one of its keys,
        /// since the dictionary indexer throws otherwise.
        /// </summary>
        public FunctionInfo GetFunctionInfo(string sourceName, string functionName)
        {
			Source source;
			if (sources.TryGetValue(sourceName, out source))
			{
                return source.functions[functionName];
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// The path must be the combined path that Parse used as the key, not the relative script
		/// name.
		/// </summary>
		public string GetScript(string sourceName, string path)
        {
			Source source;
			if (sources.TryGetValue(sourceName, out source))
			{
                return source.scripts[path];
			}
			else
			{
				return null;
			}
		}
	}
}
