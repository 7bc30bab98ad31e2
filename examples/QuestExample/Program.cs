/*
 * Loads the quest at the path built from the first two arguments, or starts a new quest when that
 * file cannot be opened. If a third argument names a condition or action type, it appends an
 * objective holding a new instance to the first task and opens the matching editor. It then writes
 * the quest back to the same path and prints every task with its objectives. A missing argument or
 * an unknown type name returns 1 before anything is written.
 */
using System;
using System.IO;
using Common;
using Utility;

namespace QuestExample
{
    /// <summary>
    /// Does a host editor's part: opens (or starts) a quest, adds an objective holding a new
    /// condition or action of the type named, opens its editor, saves the quest and prints it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: QuestExample.exe <gameDir> <quest.qst> [<ConditionOrActionType>]");
                return 1;
            }

            string gameDir = Path.GetFullPath(args[0]);
            Language language = Language.enUS;
            string questPath = QuestUtil.GetFilePath(gameDir, "", args[1]);

            Quest quest = new Quest(1);
            GameReader reader = new GameReader(questPath);
            // A file that cannot be opened is not an error; the quest is begun with AddTask(1)
            // instead of read.
            if (reader.IsOpen())
            {
                quest.Read(reader);
                reader.Close();
            }
            else
            {
                quest.AddTask(1);
            }

            if (args.Length > 2)
            {
                QuestNode_ScriptableContainer objectives = quest.GetTasks()[0].GetObjectives();
                // The id follows the current objective count: with 2 objectives already there, uid
                // is 3 and the text reads "Objective 3".
                uint uid = (uint)objectives.GetNumNodes() + 1;
                QuestNode_Objective objective = (QuestNode_Objective)objectives.Add(uid);
                objective.SetText(language, "Objective " + uid);
                string[] functionNames = new ScriptViewer(gameDir, "scripts/main.lua").GetFunctionNames("").ToArray();

                // Enum.IsDefined with a string matches a member name exactly, including case. A
                // name defined in both enums becomes a condition, because that branch is tried
                // first.
                ScriptableCondition condition = Enum.IsDefined(typeof(ScriptableCondition.Type), args[2])
                    ? ScriptableCondition.Create((ScriptableCondition.Type)Enum.Parse(typeof(ScriptableCondition.Type), args[2]))
                    : null;
                ScriptableAction action = Enum.IsDefined(typeof(ScriptableAction.Type), args[2])
                    ? ScriptableAction.Create((ScriptableAction.Type)Enum.Parse(typeof(ScriptableAction.Type), args[2]))
                    : null;
                if (condition != null)
                {
                    objective.GetConditions().Add(condition);
                    Editor.SpawnConditionEditor(condition, gameDir, "", language, functionNames);
                }
                else if (action != null)
                {
                    objective.GetActions().Add(action);
                    Editor.SpawnActionEditor(action, gameDir, "", language, functionNames);
                }
                else
                {
                    Console.WriteLine("Unknown condition or action type: " + args[2]);
                    return 1;
                }
            }

            // GameWriter opens the path with File.Create, which fails when the folder is missing
            // and empties an existing file, so the folder is made first.
            Directory.CreateDirectory(Path.GetDirectoryName(questPath));
            GameWriter writer = new GameWriter(questPath);
            quest.Write(writer);
            writer.Close();

            foreach (QuestNode_Task task in quest.GetTasks())
            {
                Console.WriteLine(task.Description(language, gameDir, ""));
                foreach (QuestNode node in task.GetObjectives().GetNodes())
                {
                    Console.WriteLine("  {0} | condition: {1} | action: {2}", node.Description(language, gameDir, ""),
                        node.Condition(language, gameDir, ""), node.Action(language, gameDir, ""));
                }
            }
            return 0;
        }
    }
}
