/*
 * More concrete actions built the same way as those in ScriptableAction. Each passes its tag to
 * the base constructor and lists its editable fields as Property objects in a fixed index order
 * that SetEditableProperties reads back. Each writes its fields after the base header in the order
 * Read takes them. ScriptableAction.Create builds these classes from their tags.
 */
using Utility;

namespace Common {

    /// <summary>
    /// Has the same fields and layout as ScriptableAction_GiveFaction: a string, then an Int32.
    /// Only the tag in the header tells a load whether the number is a value to set or an amount to
    /// add.
    /// </summary>
    public class ScriptableAction_SetFaction : ScriptableAction {
        int amount;                                                 // The amount to save. [GameSerialization]
        string faction = "";                                        // The faction to save. [GameSerialization]

        public ScriptableAction_SetFaction () : base(ScriptableAction.Type.SetFaction) {
        }

        /// <summary>
        /// Example: faction "Outlaws" with 25 gives "SetFaction 'Outlaws', '25'". An empty name
        /// shows '?'.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("SetFaction '{0}', '{1}'", faction != "" ? faction : "?", amount);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("FactionType", "Name of the faction to adjust.", faction),
                new Property("Value", "Value to set the faction to.", amount),
                };
        }

        /// <summary>
        /// Index 0 is the name and index 1 the value. The value must be a boxed int for the unbox
        /// to succeed.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            faction    = (string)properties[0].Value;
            amount     = (int)   properties[1].Value;
        }

        /// <summary>
        /// The string is read before the Int32, in the order Write puts them.
        /// </summary>
        public override void Read (GameReader reader) {
            base.Read(reader);

            faction    = reader.ReadString();
            amount     = reader.ReadInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(faction);
            writer.WriteInt32 (amount);
        }
    }

    /// <summary>
    /// Carries only a faction name. Editing and saving touch just that string.
    /// </summary>
    public class ScriptableAction_UnlockFaction : ScriptableAction {
        string faction = "";                                        // The faction to save. [GameSerialization]

        public ScriptableAction_UnlockFaction () : base(ScriptableAction.Type.UnlockFaction) {
        }

        /// <summary>
        /// An empty name is shown as '?'.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("UnlockFaction '{0}'", faction != "" ? faction : "?");
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("FactionType", "Name of the faction to unlock.", faction),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            faction    = (string)properties[0].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            faction    = reader.ReadString();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(faction);
        }
    }

    /// <summary>
    /// Same fields, property order and layout as ScriptableAction_GiveItem, under its own tag.
    /// </summary>
    public class ScriptableAction_GiveRandomItem : ScriptableAction {
        int amount;                                                 // The amount to give or take. [GameSerialization]
        string dbr = "";                                            // The item to give or take. [GameSerialization]

        public ScriptableAction_GiveRandomItem () : base(ScriptableAction.Type.GiveRandomItem) {
            resourceType = "dbr";                                   // Only files with this extension should be selectable.
        }

        /// <summary>
        /// Example: dbr "records/items/ring.dbr" with amount 1 gives "GiveRandomItem 'ring.dbr',
        /// '1'". Only the file name is shown.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("GiveRandomItem '{0}', '{1}'", dbr != "" ? System.IO.Path.GetFileName(dbr) : "?", amount);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                            new Property("ItemRecord", "Item record to give to or take from the player.", dbr, "*.dbr"),
                            new Property("NumItems", "Number of items to give (positive) or take (negative).", amount),
                            };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            dbr    = (string)properties[0].Value;
            amount = (int)   properties[1].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            dbr    = reader.ReadString();
            amount = reader.ReadInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(dbr);
            writer.WriteInt32 (amount);
        }
    }

    /// <summary>
    /// Carries a localization tag string, not a path.
    /// </summary>
    public class ScriptableAction_Notification : ScriptableAction {
        string tag = "";                                            // The notification tag. [GameSerialization]

        public ScriptableAction_Notification () : base(ScriptableAction.Type.Notification) {
        }

        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("Notification '{0}'", tag != "" ? tag : "?");
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("Tag", "Localization tag.", tag),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            tag    = (string)properties[0].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            tag    = reader.ReadString();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(tag);
        }
    }

    /// <summary>
    /// Carries a script event name.
    /// </summary>
    public class ScriptableAction_ScriptEvent : ScriptableAction {
        string eventName = "";                                      // The name of the script event. [GameSerialization]

        public ScriptableAction_ScriptEvent () : base(ScriptableAction.Type.ScriptEvent) {
        }

        /// <summary>
        /// Unlike most actions, an empty name prints as '' here rather than '?'.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("ScriptEvent '{0}'", eventName);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("ScriptEvent", "Script event to fire.", eventName),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            eventName  = (string)properties[0].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            eventName  = reader.ReadString();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(eventName);
        }
    }

    /// <summary>
    /// The page number is a signed Int32 in the file and must be a boxed int when edited.
    /// </summary>
    public class ScriptableAction_UnlockTutorial : ScriptableAction {
        int page;                                                   // The page to unlock. [GameSerialization]

        public ScriptableAction_UnlockTutorial () : base(ScriptableAction.Type.UnlockTutorial) {
        }

        /// <summary>
        /// The label says UnlockTutorialPage, not the enum name UnlockTutorial.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("UnlockTutorialPage '{0}'", page);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("TutorialPage", "Tutorial page to be unlocked.", page),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            page = (int)properties[0].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            page   = reader.ReadInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteInt32(page);
        }
    }
}
