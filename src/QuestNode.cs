/*
 * Defines the node tree a quest is built from. QuestNode carries a kind and a parent, and
 * QuestNodeContainer owns an ordered child list and sets each child's parent in AddNode, which
 * MoveUp and MoveDown rely on. Text containers keep one string per language, and objectives and
 * events carry condition and action collections that they read and write themselves.
 * QuestNode_Group wraps a QuestNode_Quest root whose children are the tasks. Group and root leave
 * Read and Write empty, since Quest.Read and Quest.Write handle the tasks directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Utility;

namespace Common
{
    /// <summary>
    /// Represents an arbitrary node within a quest.
    /// </summary>
    public class QuestNode
    {
        /// <summary>
        /// Set only through SetParent, which AddNode calls. MoveUp and MoveDown dereference it, so
        /// the node must have been added through a container.
        /// </summary>
        protected QuestNodeContainer parent;
        protected Type type = Type.Unknown;

        /// <summary>
        /// The base Description returns a member name of this enum, so renaming a member changes
        /// that text.
        /// </summary>
        public enum Type
        {
            Description,
            Container,
            Unknown,
            Root,
            Task,
            Objective,
            Event,
            Group,
        }

        public QuestNode(Type t)
        {
            type = t;
        }

        [Obfuscation(Feature = "symbolrenaming")]
        public virtual string Description(Language language, string workingDir, string modName)
        {
            return type.ToString();
        }

        [Obfuscation(Feature = "symbolrenaming")]
        public virtual string Action(Language language, string workingDir, string modName)
        {
            return "";
        }

        [Obfuscation(Feature = "symbolrenaming")]
        public virtual string Condition(Language language, string workingDir, string modName)
        {
            return "";
        }

        public QuestNode GetParent()
        {
            return parent;
        }

        public void SetParent(QuestNodeContainer container)
        {
            parent = container;
        }

        public void MoveUp()
        {
            parent.MoveUp(this);
        }

        public void MoveDown()
        {
            parent.MoveDown(this);
        }

        public virtual  void Read(GameReader reader, int version)
        {
        }

        public virtual void Write(GameWriter writer)
        {
        }

        public virtual MemoryStream CreateReplicationData()
        {
            // The base returns null, so callers must handle a node without replication data.
            return null;
        }

        public virtual void InsertReplicationData(GameReader reader)
        {
        }
    }

    /// <summary>
    /// Container nodes serve as an organizational tool, and to allow us to visually create
    /// descriptions for the quests.
    /// </summary>
    public class QuestNodeContainer : QuestNode
    {
        /// <summary>
        /// Child order is the order shown and, for the root, the order in which Quest.Write writes
        /// tasks.
        /// </summary>
        protected List<QuestNode> nodes;

        protected string name;

        // Constructor.
        public QuestNodeContainer(QuestNode.Type t, string containerName)
            : base(t)
        {
            nodes = new List<QuestNode>();
            name = containerName;
        }

        protected QuestNode AddNode(QuestNode node)
        {
            // The parent is set before the add, so MoveUp and MoveDown work on the new child.
            node.SetParent(this);
            nodes.Add(node);
            return node;
        }

        public void ClearNodes()
        {
            nodes.Clear();
        }

        public override string Description(Language language, string workingDir, string modName)
        {
            return name;
        }

        public List<QuestNode> GetNodes()
        {
            return nodes;
        }

        public int GetNumNodes()
        {
            return nodes.Count;
        }

        public virtual bool IsEmpty()
        {
            return nodes.Count == 0;
        }

        public void MoveUp(QuestNode child)
        {
            int index = nodes.IndexOf(child);
            // A child already first, or one not found (-1), stays put. For [A, B, C], MoveUp(C)
            // removes index 2 and inserts at 1, giving [A, C, B].
            if (index > 0)
            {
                nodes.RemoveAt(index);
                nodes.Insert(index - 1, child);
            }
        }

        public void MoveDown(QuestNode child)
        {
            int index = nodes.IndexOf(child);
            // The last child stays put. For [A, B, C], MoveDown(A) removes index 0 and inserts at
            // 1, giving [B, A, C].
            if (index < nodes.Count - 1)
            {
                nodes.RemoveAt(index);
                nodes.Insert(index + 1, child);
            }
        }
    }

    /// <summary>
    /// Text container nodes can have an additional text field, used in conjunction
    /// with the name field.
    /// </summary>
    public class QuestNodeContainer_Text : QuestNodeContainer
    {
        protected string[] text;

        // Constructor.
        public QuestNodeContainer_Text(QuestNode.Type t)
            : base(t, "")
        {
            // One slot per language, indexed by (int)Language. Slots start empty rather than null,
            // so Localization gets a non-null string from every text container.
            text = new string[Languages.numLanguages];
            for (int i = 0; i < Common.Languages.numLanguages; i ++ )
            {
                text[i] = "";
            }
        }

        public string GetText(Language language)
        {
            // A Language value at or above numLanguages falls outside the array and throws.
            return text[(int)language];
        }

        public void SetText(Language language, string localizedText)
        {
            text[(int)language] = localizedText;
        }

        public override string Description(Language language, string workingDir, string modName)
        {
            return text[(int)language];
        }
    }

    /// <summary>
    /// Node that represents the overall, non-schematic, description of the quest.
    /// </summary>
    public class QuestNode_Description : QuestNode_Text
    {
        public QuestNode_Description() : base(QuestNode.Type.Description)
        {
        }
    }

    public class QuestNode_Event : QuestNode_Scriptable
    {
        protected ScriptableConditionCollection conditions;
        protected ScriptableActionCollection actions;

        public QuestNode_Event()
            : base(QuestNode.Type.Event)
        {
            conditions = new ScriptableConditionCollection();
            actions = new ScriptableActionCollection();
            text[0] = "";
        }

        public override string Action(Language language, string workingDir, string modName)
        {
            return actions.GetDescription(language, workingDir, modName, false);
        }

        public override string Condition(Language language, string workingDir, string modName)
        {
            return conditions.GetDescription(language, workingDir, modName, false);
        }

        public override void Read(GameReader reader, int version)
        {
            // Flags, conditions and actions come in the same order that Write uses. The version is
            // not consulted, so the event layout is the same in every file version.
            flags = (QuestNode_Scriptable.Flag)reader.ReadUInt32();
            conditions.Read(reader);
            actions.Read(reader);
        }

        public override void Write(GameWriter writer)
        {
            writer.WriteUInt32((uint)flags);
            conditions.Write(writer);
            actions.Write(writer);
        }

        public override ScriptableConditionCollection GetConditions() 
        {
            return conditions;
        }

        public override ScriptableActionCollection GetActions() 
        {
            return actions;
        }
    }

    public class QuestNode_Group : QuestNode_Text
    {
        private QuestNode_Quest root = null;

        public QuestNode_Group()
            : base(QuestNode.Type.Group)
        {
            // Each group owns exactly one root, assigned only here.
            root = new QuestNode_Quest();
        }

        /// <summary>
        /// Empty because Quest.Read and Quest.Write handle the group's contents, and its text
        /// travels in the localization block.
        /// </summary>
        public override void Read(GameReader reader, int version)
        {
        }

        public override void Write(GameWriter writer)
        {
        }

        public QuestNode_Quest GetRoot()
        {
            return root;
        }
    }

    /// <summary>
    /// Node that represents an objective.
    /// </summary>
    public class QuestNode_Objective : QuestNode_Scriptable
    {
        protected uint uid;
        protected ScriptableConditionCollection conditions;
        protected ScriptableActionCollection actions;

        public QuestNode_Objective(uint id)
            : base(QuestNode.Type.Objective)
        {
            uid = id;
            conditions = new ScriptableConditionCollection();
            actions = new ScriptableActionCollection();
            text[0] = "";
        }

        public override string Action(Language language, string workingDir, string modName)
        {
            return actions.GetDescription(language, workingDir, modName, false);
        }

        public override string Condition(Language language, string workingDir, string modName)
        {
            return conditions.GetDescription(language, workingDir, modName, false);
        }

        public override void Read(GameReader reader, int version)
        {
            // Before version 4 no uid is stored, so the constructor's uid stays.
            if (version >= 4)
            {
                uid = reader.ReadUInt32();
            }

            flags = (QuestNode_Scriptable.Flag)reader.ReadUInt32();

            // Versions before 5 hold an extra condition collection ahead of the current one. It is
            // read only to advance the reader and is then dropped.
            if (version < 5)
            {
                ScriptableConditionCollection legacyConditions = new ScriptableConditionCollection();
                legacyConditions.Read(reader);
            }

            conditions.Read(reader);
            actions.Read(reader);
        }

        public override void Write(GameWriter writer)
        {
            // Write always includes the uid and never the extra collection, matching the read path
            // for the current version.
            writer.WriteUInt32(uid);
            writer.WriteUInt32((uint)flags);
            conditions.Write(writer);
            actions.Write(writer);
        }

        public override ScriptableConditionCollection GetConditions()
        {
            return conditions;
        }

        public override ScriptableActionCollection GetActions()
        {
            return actions;
        }

        public uint GetUid()
        {
            return uid;
        }

        public void SetUid(uint id)
        {
            uid = id;
        }
    }

    public class QuestNode_Quest : QuestNodeContainer_Text
    {
        public QuestNode_Quest()
            : base(QuestNode.Type.Root)
        {
        }

        public QuestNode_Task AddTask(uint uid)
        {
            QuestNode_Task task = new QuestNode_Task(uid);
            // AddNode sets the task's parent, which the task's MoveUp and MoveDown need.
            AddNode(task);

            return task;
        }

        public void RemoveTask(QuestNode_Task task)
        {
            // Removes the first matching reference. A task not in the list is ignored.
            nodes.Remove(task);
        }

        /// <summary>
        /// Empty because Quest.Read reads the tasks by calling each task's Read directly.
        /// </summary>
        public override void Read(GameReader reader, int version)
        {
        }

        public override void Write(GameWriter writer)
        {
        }
        
    }

    /// <summary>
    /// Abstract node that holds an array of Scriptables.
    /// </summary>
    public abstract class QuestNode_Scriptable : QuestNode_Text
    {
        /// <summary>
        /// Only None is named. Read casts the stored uint to this type, so any bits read are kept
        /// and written back by Write.
        /// </summary>
        [Flags]
        public enum Flag
        {
            None = 0x0,
        }

        protected Flag flags;
        public QuestNode_Scriptable(QuestNode.Type t)
            : base(t)
        {
        }

        public abstract ScriptableConditionCollection GetConditions();
        public abstract ScriptableActionCollection GetActions(); 
    }

    public class QuestNode_ScriptableContainer : QuestNodeContainer
    {
        /// <summary>
        /// This nested Type hides QuestNode.Type inside the class, which is why the constructor
        /// names QuestNode.Type.Container in full.
        /// </summary>
        public enum Type
        {
            Objective,
            Event, 
        }
        Type subType;

        public QuestNode_ScriptableContainer(string containerName, Type containerType)
            : base(QuestNode.Type.Container, containerName)
        {
            subType = containerType;
        }

        public QuestNode_Scriptable Add(uint uid=0)
        {
            QuestNode_Scriptable node;
            // An objective container creates objectives carrying uid. Any other subtype creates an
            // event, and uid is not used.
            if (subType == Type.Objective)
            {
                node = new QuestNode_Objective(uid);
            }
            else
            {
                node = new QuestNode_Event();
            }
            AddNode(node);
            return node;
        }

        public void Remove(QuestNode_Scriptable node)
        {
            nodes.Remove(node);
        }

        public Type GetContainerType()
        {
            return subType;
        }
    }
}
