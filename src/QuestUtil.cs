/*
 * Lets other quest data refer to tasks and objectives in a quest file; each helper opens the file,
 * parses a Quest and closes the reader. Tasks and objectives are shown as "[n] text" with n
 * counted from 1. The uid lookups turn such strings back into indices by reading n, so both
 * directions depend on that format. The single-name and single-uid helpers forward to the combined
 * task/objective methods with a zero uid or an empty objective name. GetFilePath chooses between a
 * mod's copy of a quest file and the base one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Utility;

namespace Common
{
    public static class QuestUtil
    {
        public static string GetTaskNameFromFile(string questFilePath, Language language, uint taskUid)
        {
            string taskName, objectiveName;
            // Passing 0 as the objective uid skips the objective lookup, so only the task name is
            // filled.
            GetTaskObjectiveNameFromFile(questFilePath, language, taskUid, 0, out taskName, out objectiveName);

            return taskName;
        }

        /// <summary>
        /// Returns false and leaves both names as "" when taskUid is 0, the file cannot be opened,
        /// or it fails to parse; a name whose uid the file does not hold is "" too. The task name
        /// uses the form "[n] name", with n counted from 1.
        /// </summary>
        public static bool GetTaskObjectiveNameFromFile(string questFilePath, Language language, uint taskUid, uint objectiveUid, out string taskName, out string objectiveName)
        {
            bool retVal = false;

            taskName = "";
            objectiveName = "";

            if (taskUid != 0)
            {
                Utility.GameReader reader = new Utility.GameReader(questFilePath);
                if (reader.IsOpen())
                {
                    Quest quest = new Quest(0);
                    if (quest.Read(reader))
                    {
                        // A uid that the file does not hold (any longer) gives "".
                        int taskIndex = quest.GetTaskIndexFromUid(taskUid);
                        if (taskIndex >= 0)
                            taskName = string.Format("[{0}] {1}",
                                taskIndex + 1,
                                quest.GetTaskNameFromUid(language, taskUid));

                        // The index is looked up even for uid 0, but it is only used when the uid
                        // is nonzero and found.
                        int objectiveIndex = quest.GetObjectiveIndexFromUid(taskUid, objectiveUid);
                        if (objectiveUid != 0 && objectiveIndex >= 0)
                        {
                            // Counted from 1, like the task number and GetObjectiveNamesFromFile.
                            objectiveName = string.Format("[{0}] {1}",
                                objectiveIndex + 1,
                                quest.GetObjectiveNameFromUid(language, taskUid, objectiveUid));
                        }

                        // True means the file parsed, even when neither uid was found in it.
                        retVal = true;
                    }

                    reader.Close();
                }
            }
            
            return retVal;
        }

        public static List<string> GetTaskNamesFromFile(string questFilePath, Language language)
        {
            List<string> taskNames = null;

            GameReader reader = new GameReader(questFilePath);
            if (reader.IsOpen())
            {
                Quest quest = new Quest(0);
                // Files below version 3 give null, as do an unopened or unparsable file and a
                // quest with no task names.
                if (quest.Read(reader) && quest.GetVersion() >= 3)
                {
                    List<string> names = quest.GetTaskNames(language);
                    if (names != null && names.Count > 0)
                    {
                        taskNames = new List<string>();
                        // The blank first entry puts task n at list index n; for names Find and
                        // Return the list is "", "[1] Find", "[2] Return".
                        taskNames.Add("");
                        for (int i = 0; i < names.Count; i++)
                        {
                            taskNames.Add(string.Format("[{0}] {1}", i + 1, names[i]));
                        }
                    }
                }

                reader.Close();
            }

            return taskNames;
        }

        public static List<string> GetObjectiveNamesFromFile(string questFilePath, Language language, uint taskUid)
        {
            List<string> objectiveNames = null;

            GameReader reader = new GameReader(questFilePath);
            if (reader.IsOpen())
            {
                Quest quest = new Quest(0);
                // Needs version 4 or later; otherwise, or when no task has taskUid, the result is
                // null, while a matching task without objectives yields an empty list.
                if (quest.Read(reader) && quest.GetVersion() >= 4)
                {
                    List<QuestNode> nodes = quest.GetGroup().GetRoot().GetNodes();
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Every root child is cast to QuestNode_Task, and the first one with a
                        // matching uid ends the search.
                        QuestNode_Task task = (QuestNode_Task)nodes[i];
                        if (task.GetUid() == taskUid)
                        {
                            List<QuestNode> objectives = task.GetObjectives().GetNodes();
                            objectiveNames = new List<string>();
                            for (int j = 0; j < objectives.Count; j++)
                            {
                                objectiveNames.Add(string.Format("[{0}] {1}",
                                    j + 1,
                                    ((QuestNode_Objective)objectives[j]).GetText(language)));
                            }

                            break;
                        }
                    }
                }

                reader.Close();
            }

            return objectiveNames;
        }

        public static uint GetTaskUidFromFile(string questFilePath, string taskName)
        {
            uint taskUid, objectiveUid;
            // An empty objective name skips the objective lookup, so only the task uid is filled.
            GetTaskObjectiveUidFromFile(questFilePath, taskName, "", out taskUid, out objectiveUid);

            return taskUid;
        }

        public static bool GetTaskObjectiveUidFromFile(string questFilePath, string taskName, string objectiveName, out uint taskUid, out uint objectiveUid)
        {
            bool retVal = false;

            taskUid = 0;
            objectiveUid = 0;

            // An empty task name returns false without opening the file.
            if (taskName != "")
            {
                Utility.GameReader reader = new Utility.GameReader(questFilePath);
                if (reader.IsOpen())
                {
                    Quest quest = new Quest(0);
                    if (quest.Read(reader))
                    {
                        // Takes the number between the brackets: "[2] Escort" splits into "2" and
                        // " Escort", giving index 1. A name that does not begin with a bracketed
                        // number makes int.Parse throw.
                        int taskIndex = (int.Parse(taskName.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries)[0]) - 1);
                        taskUid = quest.GetTaskUid(taskIndex);

                        if (objectiveName != "")
                        {
                            int objectiveIndex = (int.Parse(objectiveName.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries)[0]) - 1);
                            objectiveUid = quest.GetObjectiveUid(taskIndex, objectiveIndex);
                        }

                        // True once the file parses; the uids are whatever GetTaskUid and
                        // GetObjectiveUid return for the parsed indices.
                        retVal = true;
                    }

                    reader.Close();
                }
            }

            return retVal;
        }

        public static string GetFilePath(string workingDir, string modName, string questFile)
        {
            if (modName != "")
            {
                // For workingDir "game", mod "m" and file "q" this is game/mods/m/resources/q,
                // used only if it exists; otherwise game/resources/q is returned without checking
                // that it exists.
                string modQuestFilePath = Path.Combine(Path.Combine(Path.Combine(Path.Combine(workingDir, "mods"), modName), "resources"), questFile);
                if (File.Exists(modQuestFilePath))
                {
                    return modQuestFilePath;
                }
            }

            return Path.Combine(Path.Combine(workingDir, "resources"), questFile);
        }
    }
} 
