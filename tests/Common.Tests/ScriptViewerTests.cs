/*
 * Builds a throwaway game folder with a base main script, a quest script that main loads, and a
 * mod copy of main. It then checks that ScriptViewer lists signatures only from scripts reached
 * through script.load, starting at main. A mod's own files replace the base files of the same
 * relative path, and base files fill in whatever the mod lacks. It also checks how a LuaScript
 * action turns a chosen signature and its arguments into a description.
 */
using System.Collections.Generic;
using System.IO;
using Common;
using Xunit;

namespace Common.Tests
{
    public class ScriptViewerTests
    {
        [Fact]
        public void ScriptViewer_ListsFunctionsOfLoadedScripts_WithModFallback()
        {
            string game = TestUtil.TempDir();
            // The main script hides Commented behind a line comment and Old inside a long bracket
            // comment that holds a stray "]]", and it puts "--" and quotes inside strings and a
            // trailing comment; only Give may be listed.
            string main = TestUtil.WriteFile(game, "resources/scripts/main.lua",
                "-- function Commented(x)\n--[==[\nfunction Old(x) ]] Don't\n]==]\nscript.load(\"scripts/quest.lua\")\nfunction Give(player, count) -- gives \"things\"\n  print('a -- b', \"c\")\nend\n");
            // quest.lua loads main.lua back, so the load walk has to stop on files it has already
            // seen.
            string quest = TestUtil.WriteFile(game, "resources/scripts/quest.lua", "function Quest.Obj:Done(self)\nend\nscript.load(\"scripts/main.lua\")\n");
            // The mod's main adds a parameter to Give and loads a script that exists nowhere,
            // which must add nothing to the list.
            string modMain = TestUtil.WriteFile(game, "mods/m/resources/scripts/main.lua",
                "script.load(\"scripts/quest.lua\")\nscript.load(\"scripts/missing.lua\")\nfunction Give(player, count, bonus)\nend\n");

            // Mod "d" has a database folder but no scripts, so it gets the base list; an unknown
            // mod name gets an empty list.
            Directory.CreateDirectory(Path.Combine(game, "mods/d/database"));
            ScriptViewer viewer = new ScriptViewer(game, "scripts/main.lua");

            Assert.Equal(new List<string> { "Give(player , count)", "Quest.Obj:Done(self)" }, viewer.GetFunctionNames(""));
            Assert.Equal(new List<string> { "Give(player , count , bonus)", "Quest.Obj:Done(self)" }, viewer.GetFunctionNames("m"));
            Assert.Equal(viewer.GetFunctionNames(""), viewer.GetFunctionNames("d"));
            Assert.Empty(viewer.GetFunctionNames("other"));
            ScriptViewer.FunctionInfo give = viewer.GetFunctionInfo("", "Give(player , count)");
            Assert.Equal(main, give.file);
            // The recorded location is the offset just past the "function" keyword of the
            // definition in that file.
            Assert.Equal(File.ReadAllText(main).IndexOf("function Give") + "function".Length, give.location);
            // Mod "m" has no quest.lua of its own, so its Quest.Obj:Done resolves to the base
            // file.
            Assert.Equal(quest, viewer.GetFunctionInfo("m", "Quest.Obj:Done(self)").file);
            Assert.Equal(File.ReadAllText(modMain), viewer.GetScript("m", modMain));
            // A script that none of the mod's loads reach comes back as an empty string.
            Assert.Equal("", viewer.GetScript("m", Path.Combine(game, "resources/scripts/missing.lua")));

            ScriptableAction_LuaScript action = new ScriptableAction_LuaScript();
            action.FunctionName = viewer.GetFunctionNames("")[0];
            action.Args.Add(new LuaArg { type = LuaArg.Type.PlayerId });
            action.Args.Add(new LuaArg { type = LuaArg.Type.String, stringValue = "x" });
            // A PlayerId argument shows as a {PlayerId} placeholder and a string argument in
            // quotes; with one argument left for two parameters, the call is shown as "Give(!)".
            Assert.Equal("LuaScript 'Give({PlayerId}, \"x\")'", action.GetDescription(Language.enUS, "", ""));
            action.Args.RemoveAt(1);
            Assert.Equal("LuaScript 'Give(!)'", action.GetDescription(Language.enUS, "", ""));
            action.FunctionName = "Reset()";
            action.Args.Clear();
            Assert.Equal("LuaScript 'Reset()'", action.GetDescription(Language.enUS, "", ""));
        }
    }
}
