/*
 * Models one quest task as four child nodes: a description followed by the OnAccept, Objectives
 * and OnComplete scriptable containers. It also holds a uid, flags and two boolean settings. The
 * Node enum values double as child indices, so the constructor's insertion order is what lets
 * GetContainer reach the right child. Read and Write handle the same sequence of fields. Read
 * gates the uid and the two booleans on the file version, while Write always emits all of them.
 * Children loaded by Read are appended to the containers the constructor already created.
 */
using System;
using System.Collections.Generic;
using Utility;

namespace Common
{
    public class QuestNode_Task : QuestNodeContainer_Text
    {
        /// <summary>
        /// Only None is defined, but the value is read and written as a raw uint, so any number
        /// found in the file is kept as it stands.
        /// </summary>
        public enum Flag
        {
            None,
        }

        protected enum Node
        {
            Description,
            OnAccept,
            Objectives,
            OnComplete,
        }

        Flag flags;
        /// <summary>
        /// Set from the constructor argument; Read overwrites it only for files of version 3 or
        /// later.
        /// </summary>
        uint uid;

        bool isBlocker = false;
        bool dontPropagate = false;

        public QuestNode_Task(uint id)
            : base(Type.Task)
        {
            text[0] = "New Task";
            uid = id;

            QuestNode descriptionNode = new QuestNode_Description();
            AddNode(descriptionNode);

            QuestNode onAcceptNode = new QuestNode_ScriptableContainer("OnAccept", QuestNode_ScriptableContainer.Type.Event);
            AddNode(onAcceptNode);

            QuestNode objectivesNode = new QuestNode_ScriptableContainer("Objectives", QuestNode_ScriptableContainer.Type.Objective);
            AddNode(objectivesNode);

            QuestNode onCompleteNode = new QuestNode_ScriptableContainer("OnComplete", QuestNode_ScriptableContainer.Type.Event);
            AddNode(onCompleteNode);
        }

        // Description for tree entry.
        public override string Description(Language language, string workingDir, string modName)
        {
            // IndexOf gives the zero-based position among the parent's children, so the third task
            // shows as "[3] name"; a node missing from that list gets 0.
            int taskNum = parent.GetNodes().IndexOf(this) + 1;
            return string.Format("[{0}] {1}", taskNum, text[(int)language]);
        }

        protected QuestNodeContainer GetContainer(Node container)
        {
            return (QuestNodeContainer)nodes[(int)container];
        }

        public QuestNode_ScriptableContainer GetObjectives() { return GetContainer(Node.Objectives) as QuestNode_ScriptableContainer; }

        public override bool IsEmpty()
        {
            QuestNodeContainer onAccept = GetContainer(Node.OnAccept);
            QuestNodeContainer objectives = GetContainer(Node.Objectives);
            QuestNodeContainer onComplete = GetContainer(Node.OnComplete);

            // The description child is left out, so a task that has only text still counts as
            // empty.
            return (objectives.IsEmpty() && onAccept.IsEmpty() && onComplete.IsEmpty());
        }

        protected void SpawnScriptable(GameReader reader, int version, Node location)
        {
            QuestNode_ScriptableContainer container = (QuestNode_ScriptableContainer)GetContainer(location);

            // Create and insert scriptable as a child.
            QuestNode node = container.Add(0);

            // Read child.
            node.Read(reader, version);
        }

        public override void Read(GameReader reader, int version)
        {
            // Files before version 3 store no uid, so the id given to the constructor is kept.
            if (version >= 3)
            {
                uid = reader.ReadUInt32();
            }

            flags = (Flag)reader.ReadUInt32();

            // OnAccept actions.
            {
                // Each block is an Int32 count followed by that many children; a count of zero or
                // less reads nothing more for that slot.
                int numActions = reader.ReadInt32();
                for (int i = 0; i < numActions; i++)
                {
                    SpawnScriptable(reader, version, Node.OnAccept);
                }
            }

            // Objectives.
            {
                int numObjectives = reader.ReadInt32();
                for (int i = 0; i < numObjectives; i++)
                {
                    SpawnScriptable(reader, version, Node.Objectives);
                }
            }

            // OnComplete actions.
            {
                int numCompleteActions = reader.ReadInt32();
                for (int i = 0; i < numCompleteActions; i++)
                {
                    SpawnScriptable(reader, version, Node.OnComplete);
                }
            }

            // Files older than version 8 or 9 lack these flags, which then keep their false
            // defaults.
            if (version >= 8)
            {
                isBlocker = reader.ReadBool();
            }

            if (version >= 9)
            {
                dontPropagate = reader.ReadBool();
            }
        }

        public override void Write(GameWriter writer)
        {
            // No version is written here, and every field that Read gates is always emitted, so
            // the output follows the newest layout; the field order must stay identical to Read.
            writer.WriteUInt32(uid);

            writer.WriteUInt32((uint)flags);

            // Write out onAcceptActions.
            {
                QuestNodeContainer container = GetContainer(Node.OnAccept);
                // This count is what Read later uses to know how many children to spawn into this
                // slot.
                int childCount = container.GetNumNodes();
                writer.WriteInt32(childCount);

                List<QuestNode> children = container.GetNodes();
                for (int i = 0; i < childCount; i++)
                {
                    children[i].Write(writer);
                }
            }

            // Write out objectives.
            {
                QuestNodeContainer container = GetContainer(Node.Objectives);
                int childCount = container.GetNumNodes();
                writer.WriteInt32(childCount);

                List<QuestNode> children = container.GetNodes();
                for (int i = 0; i < childCount; i++)
                {
                    children[i].Write(writer);
                }
            }

            // Write out onCompleteActions.
            {
                QuestNodeContainer container = GetContainer(Node.OnComplete);
                int childCount = container.GetNumNodes();
                writer.WriteInt32(childCount);

                List<QuestNode> children = container.GetNodes();
                for (int i = 0; i < childCount; i++)
                {
                    children[i].Write(writer);
                }
            }

            writer.WriteBool(isBlocker);

            writer.WriteBool(dontPropagate);
        }

        public uint GetUid() { return uid; }
        public void SetUid(uint id) { uid = id; }

        public bool GetIsBlocker() { return isBlocker; }
        public void SetIsBlocker(bool _isBlocker) { isBlocker = _isBlocker; }

        public bool GetDontPropagate() { return dontPropagate; }
        public void SetDontPropagate(bool _dontPropagate) { dontPropagate = _dontPropagate; }
    }
}
