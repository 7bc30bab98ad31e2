/*
 * Holds one quest, made of an id, flag bits and a QuestNode_Group whose root node keeps the tasks
 * in order, and reads and writes it in a binary quest format. Most accessors reach the tasks
 * through group.GetRoot() and cast each child to QuestNode_Task. Quest text is not stored with the
 * tasks. Write gathers it through a Localizer built from GetTextNodes, while Read loads that block
 * after the tasks and pushes the text back through the same traversal. Both rely on GetTextNodes
 * producing nodes in the same order for a given version and tree shape.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Class that represents a Quest loaded from or created for writing to a *.qst file.
    /// </summary>
    public class Quest
    {
        /// <summary>
        /// Format version that Write always stamps. Read accepts older files and passes their
        /// version to each task's Read.
        /// </summary>
        public const int Version = 9;

        /// <summary>
        /// Stored as a raw uint. The setters keep Primary and Secondary exclusive, while Repeatable
        /// is independent of both.
        /// </summary>
        [Flags]
        public enum Flag
        {
            None       = 0x0,
            Primary    = 0x1,
            Secondary  = 0x2,
            Repeatable = 0x4
        }

        private QuestNode_Group group;
        private uint uid;
        private Flag flags;

        /// <summary>
        /// Version of the quest format of the currently loaded quest file.  Can be used to see if
        /// a file is out of date.
        /// </summary>
        private int version = Version;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Quest(uint id)
        {
            // The group builds its own root, so a new quest starts with no tasks.
            this.group = new QuestNode_Group();
            this.uid = id;
        }

        public string GetName(Language language)
        {
            // The quest name is the root node's text, not the group's.
            return group.GetRoot().GetText(language);
        }

        public Flag GetFlags()
        {
            return flags;
        }

        public void SetPrimary(bool enable)
        {
            // Both role bits are cleared first, so these setters never leave Primary and Secondary
            // set together. For flags Primary|Repeatable (0x5), SetSecondary(true) first gives 0x4
            // and then 0x6.
            flags &= ~(Flag.Primary | Flag.Secondary);
            if (enable)
            {
                flags |= Flag.Primary;
            }
        }

        public void SetSecondary(bool enable)
        {
            flags &= ~(Flag.Primary | Flag.Secondary);
            if (enable)
            {
                flags |= Flag.Secondary;
            }
        }

        public void SetRepeatable(bool enable)
        {
            // Only the Repeatable bit changes, and the role bits are kept.
            flags &= ~Flag.Repeatable;
            if (enable)
            {
                flags |= Flag.Repeatable;
            }
        }

        public QuestNode_Task AddTask(uint id)
        {
            // The new task is appended after the existing ones, so task order is insertion order.
            return group.GetRoot().AddTask(id);
        }

        public void RemoveTask(QuestNode_Task task)
        {
            group.GetRoot().RemoveTask(task);
        }

        public void ClearTasks()
        {
            // Removes every task from the root. The uid and flags stay.
            group.GetRoot().ClearNodes();
        }

        public QuestNode_Group GetGroup()
        {
            return group;
        }

        private void GetTextNodes(QuestNode root, List<QuestNode> nodes, int version)
        {
            // Group is tested first because it derives from QuestNode_Text and would otherwise
            // land in the next branch, where its root would never be walked. The group is listed
            // only for version 2 and later, so an older list has one entry fewer at the front.
            if (root is QuestNode_Group)
            {
                if (version >= 2)
                {
                    nodes.Add(root);
                }
                QuestNode_Group group = (QuestNode_Group)root;
                GetTextNodes(group.GetRoot(), nodes, version);
            }
            else if ((root is QuestNode_Text) || (root is QuestNode_Objective) || (root is QuestNode_Event))
            {
                // Text, objective and event nodes are leaves here. They are listed, but nothing
                // under them is walked.
                nodes.Add(root);
            }
            else if (root is QuestNodeContainer_Text)
            {
                // A text container is listed before its children, giving a pre-order traversal.
                // The root is such a container, so its text comes right after the group's.
                nodes.Add(root);

                QuestNodeContainer container = (QuestNodeContainer)root;
                List<QuestNode> nodeList = container.GetNodes();
                for (int i = 0; i < nodeList.Count; i++)
                {
                    GetTextNodes(nodeList[i], nodes, version);
                }
            }
            else if (root is QuestNode_ScriptableContainer)
            {
                // A scriptable container has no text of its own, so only its children are walked.
                QuestNode_ScriptableContainer container = (QuestNode_ScriptableContainer)root;
                List<QuestNode> nodeList = container.GetNodes();
                for (int i = 0; i < nodeList.Count; i++)
                {
                    GetTextNodes(nodeList[i], nodes, version);
                }
            }
        }

        /// <summary>
        /// The order of this list decides which stored string lands on which node, so Write and
        /// Read must walk the same tree shape with a matching version.
        /// </summary>
        public List<QuestNode> GetTextNodes(int version)
        {
            List<QuestNode> textNodeList = new List<QuestNode>();

            GetTextNodes(group, textNodeList, version);

            return textNodeList;
        }

        /// <summary>
        /// Reads the quest from a file.
        /// </summary>
        /// <param name="reader">The reader to read the quest from.</param>
        /// <returns>Whether the read was successful.</returns>
        public bool Read(Utility.GameReader reader)
        {
            // A different magic, or a version below 1, returns false. In the second case version
            // already holds the value read.
            if (reader.ReadMagic('Q', 'S', 'T', '2'))
            {
                version = reader.ReadInt32();
                
                if (version >= 1)
                {
                    if (version >= 6)
                    {
                        // From version 6 on, a uint follows; Write stores the localization block's
                        // offset there. The reader goes on sequentially, so the value is skipped.
                        reader.ReadUInt32();
                    }

                    this.uid = reader.ReadUInt32();
                    this.flags = (Flag)reader.ReadUInt32();

                    // Read tasks.
                    int taskCount = reader.ReadInt32();
                    for (int i = 0; i < taskCount; i++)
                    {
                        // Each task is appended with uid 0 and then reads its own data, using the
                        // file's version.
                        AddTask(0).Read(reader, version);
                    }

                    Localizer localizer = new Localizer();
                    // Files before version 7 take the ReadUnicodeString path for their strings,
                    // later ones ReadWString. The text is inserted only after all tasks exist,
                    // because InsertLocalization walks the finished tree.
                    localizer.Read(reader, version < 7);
                    localizer.InsertLocalization(this, version);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the quest to a file.
        /// </summary>
        /// <param name="writer">The writer to write the quest to.</param>
        public void Write(Utility.GameWriter writer)
        {
            writer.WriteMagic('Q', 'S', 'T', '2');
            // Always the current version, whatever version was read, because the nodes write in
            // the current layout.
            writer.WriteInt32(Quest.Version);

            // Position of a reserved uint, written as 0 now and patched once the localization
            // block's offset is known.
            uint nextBlock = writer.Tell();
            writer.WriteUInt32(0);

            writer.WriteUInt32(this.uid);
            writer.WriteUInt32((uint)this.flags);

            // Write tasks.
            int taskCount = group.GetRoot().GetNumNodes();
            writer.WriteInt32(taskCount);
            List<QuestNode> taskList = group.GetRoot().GetNodes();
            // The cast expects every root child to be a task.
            for (int i = 0; i < taskCount; i++)
            {
               ((QuestNode_Task)taskList[i]).Write(writer);
            }

            // Add the string block after.
            uint localizationBlockPos = writer.Tell();

            // Write all localization files.
            Localizer localizer = new Localizer(this, Quest.Version);
            // The Localizer keeps a language only if at least one of its strings is non-empty, and
            // it writes the strings in GetTextNodes order.
            localizer.Write(writer);

            writer.Seek(nextBlock);
            // The reserved field now holds the offset at which the localization block starts.
            writer.WriteUInt32(localizationBlockPos);
        }

        public uint GetUid()
        {
            return uid;
        }

        public void SetUid(uint id)
        {
            uid = id;
        }

        /// <summary>
        /// Returns the list of tasks in the quest.
        /// </summary>
        /// <returns>List of tasks.</returns>
        public List<QuestNode_Task> GetTasks()
        {
            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            // A new list is built each call, but the tasks in it are the quest's own nodes.
            List<QuestNode_Task> tasks = new List<QuestNode_Task>();

            for (int i = 0; i < questNodeList.Count; i++)
            {
                tasks.Add((QuestNode_Task)questNodeList[i]);
            }

            return tasks;
        }

        /// <summary>
        /// Returns the list of task names in the quest.
        /// </summary>
        /// <returns>List of tasks.</returns>
        public List<string> GetTaskNames(Language language)
        {
            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            // Stays null when the quest has no tasks, so callers get null rather than an empty
            // list.
            List<string> names = null;

            if (questNodeList.Count > 0)
            {
                names = new List<string>();

                for (int i = 0; i < questNodeList.Count; i++)
                {
                    names.Add(((QuestNode_Task)questNodeList[i]).GetText(language));
                }
            }

            return names;
        }

        public int GetTaskIndexFromUid(uint taskUid)
        {
            // -1 means no task has that uid, and the first match wins.
            int taskIndex = -1;

            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            for (int i = 0; i < questNodeList.Count; i++)
            {
                if (((QuestNode_Task)questNodeList[i]).GetUid() == taskUid)
                {
                    taskIndex = i;
                    break;
                }
            }

            return taskIndex;
        }

        public string GetTaskNameFromUid(Language language, uint taskUid)
        {
            // An empty string comes back when no task matches.
            string taskName = "";

            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            for (int i = 0; i < questNodeList.Count; i++)
            {
                QuestNode_Task task = (QuestNode_Task)questNodeList[i];

                if (task.GetUid() == taskUid)
                {
                    taskName = task.GetText(language);
                    break;
                }
            }

            return taskName;
        }

        public int GetObjectiveIndexFromUid(uint taskUid, uint objectiveUid)
        {
            int objectiveIndex = -1;

            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            for (int i = 0; i < questNodeList.Count; i++)
            {
                QuestNode_Task task = (QuestNode_Task)questNodeList[i];

                if (task.GetUid() == taskUid)
                {
                    List<QuestNode> objectiveList = task.GetObjectives().GetNodes();
                    // j counts every child of the objectives container, not only objectives, so
                    // the index lines up with GetObjectiveUid. Only the first task with the uid is
                    // searched, and -1 comes back if that task or the objective is not found.
                    int j = 0;
                    foreach (var obj in objectiveList)
                    {
                        var o = obj as QuestNode_Objective;
                        if (o != null && o.GetUid() == objectiveUid)
                        {
                            objectiveIndex = j;
                            break;
                        }

                        ++j;
                    }

                    break;
                }
            }

            return objectiveIndex;
        }

        public string GetObjectiveNameFromUid(Language language, uint taskUid, uint objectiveUid)
        {
            // Empty when the task or the objective is not found. Only the first task with that uid
            // is searched.
            string objectiveName = "";

            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            for (int i = 0; i < questNodeList.Count; i++)
            {
                QuestNode_Task task = (QuestNode_Task)questNodeList[i];

                if (task.GetUid() == taskUid)
                {
                    List<QuestNode> objectiveList = task.GetObjectives().GetNodes();
                    int j = 0;
                    foreach (var obj in objectiveList)
                    {
                        var o = obj as QuestNode_Objective;
                        if (o != null && o.GetUid() == objectiveUid)
                        {
                            objectiveName = o.GetText(language);
                            break;
                        }

                        ++j;
                    }

                    break;
                }
            }

            return objectiveName;
        }

        public uint GetTaskUid(int taskIndex)
        {
            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            // An index at or past the end of the task list gives 0.
            if (taskIndex < questNodeList.Count)
            {
                return ((QuestNode_Task)questNodeList[taskIndex]).GetUid();
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 when either index is at or past the end of its list, or the node there is not
        /// an objective.
        /// </summary>
        public uint GetObjectiveUid(int taskIndex, int objectiveIndex)
        {
            List<QuestNode> questNodeList = group.GetRoot().GetNodes();
            if (taskIndex < questNodeList.Count)
            {
                QuestNode_Task task = questNodeList[taskIndex] as QuestNode_Task;
                if (task != null)
                {
                    List<QuestNode> objectiveList = task.GetObjectives().GetNodes();
                    if (objectiveIndex < objectiveList.Count)
                    {
                        QuestNode_Objective objective = objectiveList[objectiveIndex] as QuestNode_Objective;
                        if (objective != null)
                            return objective.GetUid();
                    }
                }
            }

            return 0;
        }

        public int GetVersion()
        {
            // The version of the last file read, or Version for a quest built in code.
            return version;
        }
    }
}
