/*
 * Defines game actions that can be saved, loaded and edited, plus an ordered collection of them.
 * Every action starts with a header from the base class: an Int32 type tag followed by a version
 * byte. Each subclass writes its own fields after that header. Loading goes through
 * Create(GameReader), which reads the tag, builds the matching subclass, and lets that object's
 * Read consume the version and fields in the order Write produced them. Editors show an action
 * through GetEditableProperties and change it through SetEditableProperties, and both must use the
 * same property index order. GetDescription supplies the one-line label used in lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Utility;
using System.IO;

namespace Common
{
    /// <summary>
    /// Root of every action. The tag is fixed by the subclass constructor and is what the factory
    /// and Write rely on. The version starts at 0 unless a subclass raises it, and Read then
    /// replaces it with the stored byte, so Write re-emits the version that was loaded.
    /// </summary>
    public class ScriptableAction : ScriptableBase
    {
        /// <summary>
        /// The values are implicit, so each member is saved as its position: DEPRECATED_BeginQuest
        /// is 0, BeginQuestTask is 1 and PlayVideo is 28. Inserting or reordering members anywhere
        /// but the end would change the meaning of saved tags.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Kept so that later members keep their numbers. IsDeprecated flags it, and Create
            /// builds no object for it.
            /// </summary>
            DEPRECATED_BeginQuest,
            BeginQuestTask,
            CompleteQuest,
            CompleteQuestTask,
            GiveMoney,
            GiveFaction,
            GiveItem,
            GiveLevel,
            GiveExperience,
            GiveToken,
            RemoveToken,
            LuaScript,
            DebugPrint,
            PlaySound,
            PlayAnimation,
            GiveSkillPoint,
            OpenMerchantWindow,
            Notification,
            GiveAttributePoint,
            ScriptEvent,
            GiveRandomItem,
            GenerateRandomValue,
            CastSkill,
            UnlockFaction,
            SetFaction,
            GiveDevotion,
            GiveTribute,
            UnlockTutorial,
            PlayVideo,
        }

        /// <summary>
        /// Fixed at construction. Read never sets it, because Create(GameReader) has already used
        /// the stored tag to choose the class.
        /// </summary>
        protected Type type;
        /// <summary>
        /// Format number of this action's own fields. It is written after the tag and read back
        /// first by Read.
        /// </summary>
        protected byte version;

        /// <summary>
        /// True only for DEPRECATED_BeginQuest. Every other member returns false, including
        /// OpenMerchantWindow, which Create also does not build.
        /// </summary>
        public static bool IsDeprecated(Type ty)
        {
            if (ty == Type.DEPRECATED_BeginQuest)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Protected, so only subclasses supply a tag. A subclass that needs a newer field layout
        /// sets version after this runs, as the Lua action sets it to 1.
        /// </summary>
        protected ScriptableAction(Type actionType)
        {
            type = actionType;
            version = 0;
        }

        public Type GetActionType() { return type; }
        public byte GetVersion() { return version; }

        /// <summary>
        /// Empty by default. Subclasses return labels such as "GiveMoney '50'".
        /// </summary>
        public virtual string GetDescription(Language language, string workingDir, string modName) { return ""; }

        /// <summary>
        /// Writes the common header: the tag as Int32, then the version byte. Overrides call this
        /// before writing their fields, so the header comes first, matching the order
        /// Create(GameReader) and Read consume.
        /// </summary>
        public virtual void Write(GameWriter writer)
        {
            writer.WriteInt32((int)type);
            writer.WriteUInt8(version);
        }

        /// <summary>
        /// Reads only the version byte, not the tag. The tag has already been taken by
        /// Create(GameReader), so the stream must already be past it when this is called.
        /// </summary>
        public virtual void Read(GameReader reader)
        {
            version = reader.ReadUInt8();
        }

        /// <summary>
        /// Returns a new object with default fields for the given tag. DEPRECATED_BeginQuest,
        /// OpenMerchantWindow and any integer outside 0–28 have no case and return null.
        /// </summary>
        public static ScriptableAction Create(Type t)
        {
            ScriptableAction action = null;
            switch (t)
            {
                case Type.BeginQuestTask: action = new ScriptableAction_BeginQuestTask(); break;
                case Type.GiveFaction: action = new ScriptableAction_GiveFaction(); break;
                case Type.SetFaction: action = new ScriptableAction_SetFaction(); break;
                case Type.GiveItem: action = new ScriptableAction_GiveItem(); break;
                case Type.GiveMoney: action = new ScriptableAction_GiveMoney(); break;
                case Type.LuaScript: action = new ScriptableAction_LuaScript(); break;
                case Type.CompleteQuestTask: action = new ScriptableAction_CompleteQuestTask(); break;
                case Type.CompleteQuest: action = new ScriptableAction_CompleteQuest(); break;
                case Type.GiveExperience: action = new ScriptableAction_GiveExperience(); break;
                case Type.GiveLevel: action = new ScriptableAction_GiveLevel(); break;
                case Type.DebugPrint: action = new ScriptableAction_DebugPrint(); break;
                case Type.GiveToken: action = new ScriptableAction_GiveToken(); break;
                case Type.RemoveToken: action = new ScriptableAction_RemoveToken(); break;
                case Type.PlaySound: action = new ScriptableAction_PlaySound(); break;
                case Type.PlayAnimation: action = new ScriptableAction_PlayAnimation(); break;
                case Type.GiveSkillPoint: action = new ScriptableAction_GiveSkillPoint(); break;
                case Type.Notification: action = new ScriptableAction_Notification(); break;
                case Type.GiveAttributePoint: action = new ScriptableAction_GiveAttribPoint(); break;
                case Type.ScriptEvent: action = new ScriptableAction_ScriptEvent(); break;
                case Type.GiveRandomItem: action = new ScriptableAction_GiveRandomItem(); break;
                case Type.GenerateRandomValue: action = new ScriptableAction_GenerateRandomValue(); break;
                case Type.CastSkill: action = new ScriptableAction_CastSkill(); break;
                case Type.UnlockFaction: action = new ScriptableAction_UnlockFaction(); break;
                case Type.GiveDevotion: action = new ScriptableAction_GiveDevotion(); break;
                case Type.GiveTribute: action = new ScriptableAction_GiveTribute(); break;
                case Type.UnlockTutorial: action = new ScriptableAction_UnlockTutorial(); break;
                case Type.PlayVideo: action = new ScriptableAction_PlayVideo(); break;
            }

            return action;
        }

        /// <summary>
        /// Reads one action record: the tag, then the rest through the new object's Read. When the
        /// tag has no class, it returns null and reads nothing beyond the tag.
        /// </summary>
        public static ScriptableAction Create(GameReader reader)
        {
            // Any Int32 casts to Type without a check, so unknown numbers reach Create and come
            // back as null.
            ScriptableAction action = Create((ScriptableAction.Type)reader.ReadInt32());
            if (action != null)
            {
                action.Read(reader);
            }
            return action;
        }
    }

    /// <summary>
    /// Ordered list of actions. It is saved as a UInt32 count followed by each action's complete
    /// record: tag, version and fields.
    /// </summary>
    public class ScriptableActionCollection
    {
        /// <summary>
        /// Created in the constructor and never replaced. GetActions hands out this same list.
        /// </summary>
        protected List<ScriptableAction> actions;

        public ScriptableActionCollection()
        {
            actions = new List<ScriptableAction>();
        }

        /// <summary>
        /// Replaces the contents with what the stream holds. Because the list is cleared first, if
        /// the read stops part-way the list keeps only the actions read before that point.
        /// </summary>
        public void Read(GameReader reader)
        {
            actions.Clear();

            // The count as written by Write. The loaded list can be shorter than this when some
            // entries are skipped.
            uint numActions = reader.ReadUInt32();
            // A type with no class here gives null from Create, and is left out of the list.
            for (uint a = 0; a < numActions; ++a)
            {
                ScriptableAction action = ScriptableAction.Create(reader);
                if (action != null)
                    actions.Add(action);
            }
        }

        /// <summary>
        /// Writes the count, then each entry's own Write. Every entry is dereferenced, so the list
        /// must hold no null when saving.
        /// </summary>
        public void Write(GameWriter writer)
        {
            writer.WriteUInt32((uint)actions.Count);

            for (int i = 0; i < actions.Count; ++i)
            {
                actions[i].Write(writer);
            }
        }

        /// <summary>
        /// Joins the entries' descriptions. On one line, entries are separated by ", " and, when
        /// there are two or more, each is wrapped in parentheses: A and B give "(A), (B)", while a
        /// single entry gives just "A". In multiline mode entries are split by "\n" with no
        /// parentheses. An empty collection gives "".
        /// </summary>
        public string GetDescription(Language language, string workingDir, string modName, bool multiline=false)
        {
            StringBuilder desc = new StringBuilder();
            for (int i = 0; i < actions.Count; ++i)
            {
                if (i > 0)
                {
                    if (multiline) { desc.Append('\n'); }
                    else { desc.Append(", "); }
                }
                // Parentheses are added only in single-line mode and only when there are several
                // entries to tell apart.
                if (!multiline && actions.Count > 1)
                {
                    desc.Append("(");
                }
                desc.Append(actions[i].GetDescription(language, workingDir, modName));
                if (!multiline && actions.Count > 1)
                {
                    desc.Append(")");
                }
            }

            return desc.ToString();
        }

        public int GetCount() { return actions.Count; }

        public void Add(ScriptableAction action)
        {
            actions.Add(action);
        }

        /// <summary>
        /// Puts replacement at the first position holding old, so order is kept. If old is not
        /// present, nothing changes.
        /// </summary>
        public void Replace(ScriptableAction old, ScriptableAction replacement)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i] == old)
                {
                    actions[i] = replacement;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes only the first matching entry. An action not in the list is ignored.
        /// </summary>
        public void Remove(ScriptableAction action)
        {
            actions.Remove(action);
        }

        public void Clear()
        {
            actions.Clear();
        }

        /// <summary>
        /// Returns null for an index outside 0 to Count-1 instead of throwing, so callers test the
        /// result.
        /// </summary>
        public ScriptableAction GetAction(int index)
        {
            if (index >= 0 && index < actions.Count)
            {
                return actions[index];
            }
            return null;
        }

        public bool IsEmpty()
        {
            return (actions.Count == 0);
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it alter this collection.
        /// </summary>
        public List<ScriptableAction> GetActions() { return actions; }
    }

    /// <summary>
    /// Starts a task inside a quest file. The task is saved as a numeric id, but editors work with
    /// task names, so each edit converts between name and id through QuestUtil using the chosen
    /// quest file.
    /// </summary>
    public class ScriptableAction_BeginQuestTask : ScriptableAction, PropertyChoiceInterface
    {
        /// <summary>
        /// Task id as returned by QuestUtil.GetTaskUidFromFile. It is not a position in the name
        /// list.
        /// </summary>
        protected uint task;
        /// <summary>
        /// Quest file path. An empty string means no file has been chosen.
        /// </summary>
        protected string quest = "";

        public ScriptableAction_BeginQuestTask()
            : base(Type.BeginQuestTask)
        {
            resourceType = "qst";
        }

        /// <summary>
        /// Builds a ready-to-save action from a known path and id without opening the quest file.
        /// </summary>
        public ScriptableAction_BeginQuestTask(string questName, uint questTask)
            : base(Type.BeginQuestTask)
        {
            resourceType = "qst";
            quest = questName;
            task = questTask;
        }

        /// <summary>
        /// Looks the id up in the quest file on every call, and shows "?" when the lookup returns
        /// "". Only the file name is printed: quest "quests/act1.qst" is shown as 'act1.qst'.
        /// </summary>
        public override string GetDescription(Language language, string workingDir, string modName)
        {
            string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
            if (taskName == "")
            {
                taskName = "?";
            }

            return string.Format("BeginQuestTask '{0}', '{1}'", (quest != "") ? Path.GetFileName(quest) : "?", taskName);
        }

        /// <summary>
        /// The Task property carries the task name, not the id. It is a Choice property whose list
        /// comes from GetChoices.
        /// </summary>
        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        { 
            string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
            return new Property[]
            {
                new Property("QuestFile", "Quest file containing the task to start.", quest, "*.qst"),
                new Property("Task",      "Task to start.", taskName, Property.PropertyType.Choice),
            };
        }

        /// <summary>
        /// Index 0 is the quest and index 1 is the task name, matching GetEditableProperties. The
        /// quest is assigned first because the name-to-id lookup reads the newly set file.
        /// </summary>
        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            quest = (string)properties[0].Value;

            task = QuestUtil.GetTaskUidFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), (string)properties[1].Value);
        }

        /// <summary>
        /// After the header come the quest string and then the task as UInt32, in the same order
        /// Write uses.
        /// </summary>
        public override void Read(GameReader reader)
        {
            base.Read(reader);

            quest = reader.ReadString();
            task = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(quest);
            writer.WriteUInt32(task);
        }

        /// <summary>
        /// Reads the quest from properties[0], the value currently in the editor, rather than the
        /// saved field. The task list therefore follows a file picked but not yet applied. Returns
        /// null when no file is entered.
        /// </summary>
        public List<string> GetChoices(Language language, string workingDir, string modName, Property property, Property[] properties)
        {
            string questFile = (string)properties[0].Value;
            if (questFile != "")
            {
                return QuestUtil.GetTaskNamesFromFile(QuestUtil.GetFilePath(workingDir, modName, questFile), language);
            }

            return null;
        }
    }

    /// <summary>
    /// Counterpart of ScriptableAction_BeginQuestTask for completing a task. It has the same
    /// fields, property order and byte layout, and differs only in its tag.
    /// </summary>
    public class ScriptableAction_CompleteQuestTask : ScriptableAction, PropertyChoiceInterface
    {
        protected uint task;
        protected string quest = "";

        public ScriptableAction_CompleteQuestTask()
            : base(Type.CompleteQuestTask)
        {
            this.resourceType = "qst";
        }

        public ScriptableAction_CompleteQuestTask(string questName, uint questTask)
            : base(Type.CompleteQuestTask)
        {
            resourceType = "qst";
            this.quest = questName;
            this.task = questTask;
        }

        /// <summary>
        /// Resolves the task name from the file each time and shows "?" for an empty quest or an
        /// unresolved name.
        /// </summary>
        public override string GetDescription(Language language, string workingDir, string modName)
        {
            string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
            if (taskName == "")
            {
                taskName = "?";
            }

            return string.Format("CompleteQuestTask '{0}', '{1}'", (quest != "") ? Path.GetFileName(quest) : "?", taskName);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            string taskName = QuestUtil.GetTaskNameFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), language, task);
            return new Property[]
            {
                new Property("QuestFile", "Quest file containing the task to complete.", quest, "*.qst"),
                new Property("Task",      "Task to complete.", taskName, Property.PropertyType.Choice),
            };
        }

        /// <summary>
        /// The quest is set before the lookup, so the task name is resolved against the newly
        /// chosen file.
        /// </summary>
        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            quest = (string)properties[0].Value;

            task = QuestUtil.GetTaskUidFromFile(QuestUtil.GetFilePath(workingDir, modName, quest), (string)properties[1].Value);
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            quest = reader.ReadString();
            task = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(quest);
            writer.WriteUInt32(task);
        }

        /// <summary>
        /// Builds the task list from the file currently entered in the editor, or returns null when
        /// none is entered.
        /// </summary>
        public List<string> GetChoices(Language language, string workingDir, string modName, Property property, Property[] properties)
        {
            string questFile = (string)properties[0].Value;
            if (questFile != "")
            {
                return QuestUtil.GetTaskNamesFromFile(QuestUtil.GetFilePath(workingDir, modName, questFile), language);
            }

            return null;
        }
    }

    /// <summary>
    /// Carries one free-text string. The description shows '?' when the text is empty.
    /// </summary>
    public class ScriptableAction_DebugPrint : ScriptableAction
    {
        protected string text = "";

        public ScriptableAction_DebugPrint()
            : base(Type.DebugPrint)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("DebugPrint '{0}'", (text != "") ? text : "?");
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("Text", "Text to print to the console.", text)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            text = (string)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            text = reader.ReadString();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(text);
        }
    }

    /// <summary>
    /// The amount is unsigned, so this action only adds.
    /// </summary>
    public class ScriptableAction_GiveExperience : ScriptableAction
    {
        protected uint amount = 0;

        public ScriptableAction_GiveExperience()
            : base(Type.GiveExperience)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveExperience '{0}'", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("Experience", "Amount of experience to give to the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            // Unboxing requires the property to hold exactly a uint. A boxed int would throw here.
            amount = (uint)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            amount = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteUInt32(amount);
        }
    }

    /// <summary>
    /// The amount is signed, so one action can raise or lower the named faction. The faction is a
    /// plain name, not a file.
    /// </summary>
    public class ScriptableAction_GiveFaction : ScriptableAction
    {
        protected int amount = 0;
        protected string faction = "";

        public ScriptableAction_GiveFaction()
            : base(Type.GiveFaction)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveFaction '{0}', '{1}'", (faction != "") ? faction : "?", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("FactionType", "Name of the faction to adjust.", faction),
                new Property("Amount", "Amount to add or remove from the faction value.", amount),
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            faction = (string)properties[0].Value;
            amount = (int)properties[1].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            faction = reader.ReadString();
            amount = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(faction);
            writer.WriteInt32(amount);
        }
    }

    /// <summary>
    /// dbr is an item record path, restricted by resourceType to .dbr. A negative amount takes
    /// items away.
    /// </summary>
    public class ScriptableAction_GiveItem : ScriptableAction
    {
        protected int amount = 0;
        protected string dbr = "";

        public ScriptableAction_GiveItem()
            : base(Type.GiveItem)
        {
            resourceType = "dbr";
        }

        /// <summary>
        /// Example: dbr "records/items/sword.dbr" with amount -2 gives "GiveItem 'sword.dbr',
        /// '-2'".
        /// </summary>
        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveItem '{0}', '{1}'", (dbr != "") ? Path.GetFileName(dbr) : "?", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("ItemRecord", "Item record to give to or take from the player.", dbr, "*.dbr"),
                new Property("NumItems", "Number of items to give (positive) or take (negative).", amount),
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            dbr = (string)properties[0].Value;
            amount = (int)properties[1].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            dbr = reader.ReadString();
            amount = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(dbr);
            writer.WriteInt32(amount);
        }
    }

    /// <summary>
    /// Unsigned level count. The editor value must be a boxed uint.
    /// </summary>
    public class ScriptableAction_GiveLevel : ScriptableAction
    {
        protected uint amount = 0;

        public ScriptableAction_GiveLevel()
            : base(Type.GiveLevel)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveLevel '{0}'", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("NumLevels", "Number of levels to give to the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            amount = (uint)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            amount = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteUInt32(amount);
        }
    }

    /// <summary>
    /// Signed amount: positive gives money, negative takes it.
    /// </summary>
    public class ScriptableAction_GiveMoney : ScriptableAction
    {
        protected int amount = 0;

        public ScriptableAction_GiveMoney()
            : base(Type.GiveMoney)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveMoney '{0}'", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("MoneyAmount", "Amount of money to give to (positive) or take from (negative) the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            amount = (int)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            amount = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteInt32(amount);
        }
    }

    /// <summary>
    /// Unsigned skill point count. The editor value must be a boxed uint.
    /// </summary>
    public class ScriptableAction_GiveSkillPoint : ScriptableAction
    {
        protected uint amount = 0;

        public ScriptableAction_GiveSkillPoint()
            : base(Type.GiveSkillPoint)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveSkillPoint '{0}'", amount);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("NumSkillpoints", "Number of skill points to give to the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            amount = (uint)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            amount = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteUInt32(amount);
        }
    }

    /// <summary>
    /// Carries only a token name. The description shows '?' when it is empty.
    /// </summary>
    public class ScriptableAction_GiveToken : ScriptableAction
    {
        protected string token = "";

        public ScriptableAction_GiveToken()
            : base(Type.GiveToken)
        { }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveToken '{0}'", (token != "") ? token : "?");
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("TokenName", "Name of the token to give to the player.", token)
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            token = (string)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            token = reader.ReadString();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteString(token);
        }
    }

    /// <summary>
    /// Keeps its data in a LuaScriptable, whose own Read and Write follow the header. There is no
    /// editable-properties override here; the function name and argument list are reached through
    /// FunctionName and Args.
    /// </summary>
    public class ScriptableAction_LuaScript : ScriptableAction
    { 
        /// <summary>
        /// Created with the action and never reassigned in this class.
        /// </summary>
        LuaScriptable luaScriptable = new LuaScriptable();

        public ScriptableAction_LuaScript()
            : base(Type.LuaScript)
        {
            // Starts at format 1. Read overwrites it with the stored byte.
            version = 1;
        }

        public string FunctionName { get { return luaScriptable.functionName; } set { luaScriptable.functionName = value; } }
        /// <summary>
        /// Getter only. Callers change the argument list in place.
        /// </summary>
        public List<LuaArg> Args { get { return luaScriptable.args; } }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // An empty function name gives "LuaScript '?'" instead of a signature.
            if (luaScriptable.functionName != "")
            {
                return string.Format("LuaScript '{0}'", luaScriptable.GetFunctionSignature());
            }
            else
            {
                return "LuaScript '?'";
            }
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            luaScriptable.Read(reader);
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            luaScriptable.Write(writer);
        }
    }

    /// <summary>
    /// Stores the animation as a position in GetCustomChoices, so the order of that list is part of
    /// the saved data.
    /// </summary>
    public class ScriptableAction_PlayAnimation : ScriptableAction
    {
        /// <summary>
        /// Index into GetCustomChoices: 0 is "None", 6 is "Walk", and the list covers 0 to 39.
        /// </summary>
        protected uint animation = 0;

        public ScriptableAction_PlayAnimation()
            : base(Type.PlayAnimation)
        {

        }

        /// <summary>
        /// Looks the name up by index: animation 5 gives "PlayAnimation 'Run'".
        /// </summary>
        public override string GetDescription(Language language, string workingDir, string modName)
        {
            List<string> choices = GetCustomChoices();
            return string.Format("PlayAnimation '{0}'", choices[(int)animation]);
        }

        public override Property[] GetEditableProperties(Language language, string workingDir, string modName)
        {
            // The choice is passed as an int, and SetEditableProperties unboxes it as one.
            return new Property[]
            {
                new Property("AnimationType", "Animation to play.", (int)animation, GetCustomChoices()),
            };
        }

        public override void SetEditableProperties(Language language, string workingDir, string modName, Property[] properties)
        {
            // Unboxes as int first and then converts to uint. A direct (uint) unbox of a boxed int
            // would throw.
            animation = (uint)(int)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);

            animation = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);

            writer.WriteUInt32(animation);
        }

        /// <summary>
        /// Builds a new list on every call. Appending keeps existing saved indices valid, while
        /// inserting or reordering shifts them.
        /// </summary>
        public override List<string> GetCustomChoices()
        {
            return new List<string>() {
                "None",
                "AttackIdle",
                "IdleTransition", 
                "LongIdle", 
                "Fidget", 
                "Run", 
                "Walk", 
                "Pickup", 
                "PassItem", 
                "Chat", 
                "Stun", 
                "CriticalHit", 
                "Die", 
                "BuffSelf", 
                "BuffOther", 
                "SpellCast", 
                "Attack", 
                "Special", 
                "Spawn", 
                "Respawn", 
                "BeginMount", 
                "Mount", 
                "Dismount", 
                "EndDismount", 
                "AttTurnRight90", 
                "AttTurnLeft90", 
                "AttTurnRight180", 
                "AttTurnLeft180", 
                "TurnRight90", 
                "TurnLeft90", 
                "TurnRight180", 
                "TurnLeft180", 
                "Alert", 
                "Waiting", 
                "Rally", 
                "Emote", 
                "Flee", 
                "GetUp", 
                "ChannelStart", 
                "Channel"
            };
        }
    }
}
