/*
 * Concrete conditions that test buffs, tokens, named random values, devotion, tribute, kills by
 * faction or monster class, masteries, challenge level, DLC ownership and quest blocking, plus one
 * with no fields. Each writes its fields after the base header in the order its Read takes them
 * and offers a Property array whose indices SetEditableProperties reads back. Numeric tests expose
 * a Comparator property holding a symbol, converted back with GetComparisonFromString. Enum fields
 * are offered as strings and mapped back by name, except the challenge level, which is mapped by
 * position.
 */
using System.Collections.Generic;
using Utility;

namespace Common {

    /// <summary>
    /// Tests whether a skill buff record is active; has = false reverses the test. The header
    /// comparison keeps its Equal default and is not edited here.
    /// </summary>
    public class ScriptableCondition_HasBuff : ScriptableCondition {
        string buffName = "";                                       // The buff name to check. [GameSerialization]
        bool has = true;                                            // TRUE to check if the buff is active, FALSE to check if it's not active. [GameSerialization]

        public ScriptableCondition_HasBuff () : base(ScriptableCondition.Type.HasBuff) {
            resourceType = "dbr";                                   // Only files with this extension should be selectable.
        }

        /// <summary>
        /// Example: "records/skills/s.dbr" with has true gives "HasBuff 's.dbr' 'True'", since a
        /// bool formats as True or False.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("HasBuff '{0}' '{1}'", buffName != "" ? System.IO.Path.GetFileName(buffName) : "?", has);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("BuffName", "Name of the skill buff to check.", buffName, "*.dbr"),
                new Property("HasBuff", "TRUE: Skill buff is active.\nFALSE: Skill buff is not active.", has),
                };
        }

        /// <summary>
        /// Index 0 is the record path and index 1 must be a boxed bool.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            buffName   = (string)properties[0].Value;
            has        = (bool)  properties[1].Value;
        }

        /// <summary>
        /// The string comes before the bool, in the same order Write uses.
        /// </summary>
        public override void Read (GameReader reader) {
            base.Read(reader);

            buffName   = reader.ReadString();
            has        = reader.ReadBool();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(buffName);
            writer.WriteBool  (has);
        }
    }

    /// <summary>
    /// Token test across everyone; has = false checks that no one has the token.
    /// </summary>
    public class ScriptableCondition_AnyoneHasToken : ScriptableCondition {
        string token = "";                                          // The token name to check. [GameSerialization]
        bool has = true;                                            // TRUE to check if anyone has the token, FALSE to check if no one has the token. [GameSerialization]

        public ScriptableCondition_AnyoneHasToken () : base(ScriptableCondition.Type.AnyoneHasToken) {
        }

        /// <summary>
        /// Example: token "gate" with has false gives "AnyoneHasToken 'gate', 'False'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("AnyoneHasToken '{0}', '{1}'", token != "" ? token : "?", has);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("TokenName", "Name of the token to check.", token),
                new Property("HasToken", "TRUE: Anyone must have the token.\nFALSE: Anyone must not have the token.", has),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            token      = (string)properties[0].Value;
            has        = (bool)  properties[1].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            token      = reader.ReadString();
            has        = reader.ReadBool();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(token);
            writer.WriteBool  (has);
        }
    }

    /// <summary>
    /// Compares the random value stored under name with value, using the header comparison, which
    /// this class defaults to GreaterEqual.
    /// </summary>
    public class ScriptableCondition_CheckRandomValue : ScriptableCondition {
        int value;                                                  // The value to compare with. [GameSerialization]
        string name = "";                                           // The identifying name of the random value. [GameSerialization]

        public ScriptableCondition_CheckRandomValue () : base(ScriptableCondition.Type.CheckRandomValue) {
            comparison = ScriptableCondition.Comparison.GreaterEqual;       // Default.
            version = 1;                                                    // Upgrade save format for backwards compatibility support.
        }

        /// <summary>
        /// Example: name "roll", GreaterEqual and 50 give "CheckRandomValue 'roll' &gt;= 50".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("CheckRandomValue '{0}' {1} {2}", name != "" ? name : "?", ScriptableCondition.GetComparisonDescription(comparison), value);
        }

        /// <summary>
        /// The comparator property holds the symbol string, and its choices come from
        /// GetComparisonChoices.
        /// </summary>
        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("Name", "Identifying name of random value.", name),
                new Property("Value", "Value to compare with.", value),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        /// <summary>
        /// Index 2 is converted from its symbol. An unrecognised string becomes Equal.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            name       = (string)properties[0].Value;
            value      = (int)   properties[1].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[2].Value);
        }

        /// <summary>
        /// The comparison comes from the base header, so only the name and then the value are read
        /// here.
        /// </summary>
        public override void Read (GameReader reader) {
            base.Read(reader);

            name       = reader.ReadString();
            value      = reader.ReadInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(name);
            writer.WriteInt32 (value);
        }
    }

    /// <summary>
    /// Compares an unsigned devotion amount using the header comparison, which defaults to
    /// GreaterEqual.
    /// </summary>
    public class ScriptableCondition_EarnedDevotion : ScriptableCondition {
        uint amount;                                                // The amount of devotion earned. [GameSerialization]

        public ScriptableCondition_EarnedDevotion () : base(ScriptableCondition.Type.EarnedDevotion) {
            comparison = ScriptableCondition.Comparison.GreaterEqual;       // Default.
        }

        /// <summary>
        /// Example: GreaterEqual with 10 gives "EarnedDevotion &gt;= '10'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("EarnedDevotion {0} '{1}'", ScriptableCondition.GetComparisonDescription(comparison), amount);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("DevotionAmount", "Amount of devotion earned.", amount),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        /// <summary>
        /// Index 0 must be a boxed uint, and index 1 is a comparison symbol.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            amount     = (uint)properties[0].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[1].Value);
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            amount     = reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32(amount);
        }
    }

    /// <summary>
    /// Compares a kill count for up to two factions using the header comparison, which defaults to
    /// GreaterEqual. Both faction fields start as None.
    /// </summary>
    public class ScriptableCondition_HasKilledFaction : ScriptableCondition {
        uint count;                                                 // The number of monsters killed. [GameSerialization]
        Faction faction1 = Faction.None;                            // The monster faction to check. [GameSerialization]
        Faction faction2 = Faction.None;                            // The monster faction to check. [GameSerialization]

        public ScriptableCondition_HasKilledFaction () : base(ScriptableCondition.Type.HasKilledFaction) {
            version = 1;                                                    // Upgrade save format for backwards compatibility support.
            comparison = ScriptableCondition.Comparison.GreaterEqual;       // Default.
        }

        /// <summary>
        /// The explicit values are what the file stores as Int32, so the negative members -1 and
        /// -1000 survive a save and load. GetCustomChoices repeats all 49 member names.
        /// </summary>
        public enum Faction : int {
            None          = -1000,
            GenericMonster=    -1,
            Player        =     0,
            Survivors     =     1,
            Aetherials    =     2,
            Cthonians     =     3,
            Outlaws       =     4,
            Beasts        =     5,
            User0         =     6,
            User1         =     7,
            User2         =     8,
            User3         =     9,
            User4         =    10,
            User5         =    11,
            User6         =    12,
            User7         =    13,
            User8         =    14,
            User9         =    15,
            User10        =    16,
            User11        =    17,
            User12        =    18,
            User13        =    19,
            User14        =    20,
            User15        =    21,
            User16        =    22,
            User17        =    23,
            User18        =    24,
            User19        =    25,
            User20        =    26,
            User21        =    27,
            User22        =    28,
            User23        =    29,
            User24        =    30,
            User25        =    31,
            User26        =    32,
            User27        =    33,
            User28        =    34,
            User29        =    35,
            User30        =    36,
            User31        =    37,
            User32        =    38,
            User33        =    39,
            User34        =    40,
            User35        =    41,
            User36        =    42,
            User37        =    43,
            User38        =    44,
            User39        =    45,
            User40        =    46,
        };

        /// <summary>
        /// Enums format by name: Outlaws, None, GreaterEqual and 5 give "HasKilledFaction
        /// 'Outlaws', 'None', &gt;= '5'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("HasKilledFaction '{0}', '{1}', {2} '{3}'", faction1, faction2, ScriptableCondition.GetComparisonDescription(comparison), count);
        }

        /// <summary>
        /// Factions are offered as their enum names, so ToString and Enum.Parse agree exactly.
        /// </summary>
        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("Faction1", "Faction to check.", faction1.ToString(), GetCustomChoices()),
                new Property("Faction2", "Faction to check.", faction2.ToString(), GetCustomChoices()),
                new Property("KillCount", "Required number of monsters killed.", count),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        /// <summary>
        /// A string that is not a member name makes Enum.Parse throw ArgumentException. The count
        /// must be a boxed uint.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            // The choice strings are parsed back by enum name.
            faction1   = (Faction)System.Enum.Parse(typeof(Faction), (string)properties[0].Value);
            faction2   = (Faction)System.Enum.Parse(typeof(Faction), (string)properties[1].Value);
            count      = (uint)   properties[2].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[3].Value);
        }

        /// <summary>
        /// The factions are read as signed Int32 so that negative values are kept, then the count
        /// is read as UInt32.
        /// </summary>
        public override void Read (GameReader reader) {
            base.Read(reader);

            faction1   = (Faction)reader.ReadInt32();
            faction2   = (Faction)reader.ReadInt32();
            count      = reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteInt32((int) faction1);
            writer.WriteInt32((int) faction2);
            writer.WriteUInt32(count);
        }

        /// <summary>
        /// Because values are matched by name, this order only sets the display order and does not
        /// affect saved data.
        /// </summary>
        public override List<string> GetCustomChoices () {
            return new List<string>() { "None", "GenericMonster", "Player", "Survivors", "Aetherials", "Cthonians", "Outlaws",
                                        "Beasts", "User0", "User1", "User2", "User3", "User4", "User5", "User6", "User7", "User8",
                                        "User9", "User10", "User11", "User12", "User13", "User14", "User15", "User16", "User17", "User18",
                                        "User19", "User20", "User21", "User22", "User23", "User24", "User25", "User26", "User27", "User28",
                                        "User29", "User30", "User31", "User32", "User33", "User34", "User35", "User36", "User37", "User38",
                                        "User39", "User40" };
        }
    }

    /// <summary>
    /// Like HasKilledFaction, but with monster classes. The unassigned fields start at Common (0)
    /// and count 0, and the comparison defaults to GreaterEqual.
    /// </summary>
    public class ScriptableCondition_HasKilledMonsterClass : ScriptableCondition {
        MonsterClass monsterClass1;                                 // The monster classification type to look for. [GameSerialization]
        MonsterClass monsterClass2;                                 // The monster classification type to look for. [GameSerialization]
        uint count;                                                 // The number of monsters killed. [GameSerialization]

        public ScriptableCondition_HasKilledMonsterClass () : base(ScriptableCondition.Type.HasKilledMonsterClass) {
            version = 1;                                              // Upgrade save format for backwards compatibility support.
            comparison = ScriptableCondition.Comparison.GreaterEqual; // Default.
        }

        /// <summary>
        /// Stored as UInt32 on disk. All values are non-negative, so the uint casts round-trip
        /// unchanged.
        /// </summary>
        public enum MonsterClass : int {
            Common    = 0,
            Champion  = 1,
            Hero      = 2,
            Boss      = 3,
            Quest     = 4,
            SuperBoss = 5,
        };

        /// <summary>
        /// Example: Boss, Hero, GreaterEqual and 3 give "HasKilledMonsterClass 'Boss', 'Hero',
        /// &gt;= '3'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("HasKilledMonsterClass '{0}', '{1}', {2} '{3}'", monsterClass1, monsterClass2, ScriptableCondition.GetComparisonDescription(comparison), count);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                                    new Property("MonsterClass1", "Monster classification type.", monsterClass1.ToString(), GetCustomChoices()),
                                    new Property("MonsterClass2", "Monster classification type.", monsterClass2.ToString(), GetCustomChoices()),
                                    new Property("KillCount", "Required number of monsters killed.", count),
                                    new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                                  };
        }

        /// <summary>
        /// Classes are parsed back by name, so the strings must be member names or Enum.Parse
        /// throws. The count must be a boxed uint.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            monsterClass1  = (MonsterClass)System.Enum.Parse(typeof(MonsterClass), (string)properties[0].Value);
            monsterClass2  = (MonsterClass)System.Enum.Parse(typeof(MonsterClass), (string)properties[1].Value);
            count          = (uint)        properties[2].Value;
            comparison     = ScriptableCondition.GetComparisonFromString((string)properties[3].Value);
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            // Each class is read as UInt32 and cast, then the count, matching Write.
            monsterClass1  = (MonsterClass)reader.ReadUInt32();
            monsterClass2  = (MonsterClass)reader.ReadUInt32();
            count          = reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32((uint)monsterClass1);
            writer.WriteUInt32((uint)monsterClass2);
            writer.WriteUInt32(count);
        }

        /// <summary>
        /// These strings must equal the MonsterClass member names for Enum.Parse to accept them.
        /// </summary>
        public override List<string> GetCustomChoices () {
            return new List<string>() { "Common", "Champion", "Hero", "Boss", "Quest", "SuperBoss" };
        }
    }

    /// <summary>
    /// Tests one mastery; has = false reverses the test. The comparison is not edited and stays
    /// Equal.
    /// </summary>
    public class ScriptableCondition_HasMastery : ScriptableCondition {
        Mastery mastery;                                            // The mastery type. [GameSerialization]
        bool has = true;                                            // TRUE to check if the mastery is active, FALSE to check if it's not active. [GameSerialization]

        public ScriptableCondition_HasMastery () : base(ScriptableCondition.Type.HasMastery) {
        }

        /// <summary>
        /// Thirty members with values 0–29, stored as UInt32. An unassigned field is SkillClass01.
        /// </summary>
        public enum Mastery : int {
            SkillClass01  = 0,
            SkillClass02  = 1,
            SkillClass03  = 2,
            SkillClass04  = 3,
            SkillClass05  = 4,
            SkillClass06  = 5,
            SkillClass07  = 6,
            SkillClass08  = 7,
            SkillClass09  = 8,
            SkillClass10  = 9,
            SkillClass11  = 10,
            SkillClass12  = 11,
            SkillClass13  = 12,
            SkillClass14  = 13,
            SkillClass15  = 14,
            SkillClass16  = 15,
            SkillClass17  = 16,
            SkillClass18  = 17,
            SkillClass19  = 18,
            SkillClass20  = 19,
            SkillClass21  = 20,
            SkillClass22  = 21,
            SkillClass23  = 22,
            SkillClass24  = 23,
            SkillClass25  = 24,
            SkillClass26  = 25,
            SkillClass27  = 26,
            SkillClass28  = 27,
            SkillClass29  = 28,
            SkillClass30  = 29,
        };

        /// <summary>
        /// Example: SkillClass03 with has false gives "HasMastery SkillClass03 'False'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("HasMastery {0} '{1}'", mastery, has);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("MasteryName", "Name of the mastery to check.", mastery.ToString(), GetCustomChoices()),
                new Property("HasMastery", "TRUE: Mastery is active.\nFALSE: Mastery is not active.", has),
                };
        }

        /// <summary>
        /// Index 0 is parsed by member name and index 1 must be a boxed bool.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            mastery    = (Mastery)System.Enum.Parse(typeof(Mastery), (string)properties[0].Value);
            has        = (bool)  properties[1].Value;
        }

        /// <summary>
        /// The mastery is read as UInt32, then the flag as a bool.
        /// </summary>
        public override void Read (GameReader reader) {
            base.Read(reader);

            mastery    = (Mastery)reader.ReadUInt32();
            has        = reader.ReadBool();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32((uint)mastery);
            writer.WriteBool  (has);
        }

        /// <summary>
        /// The names match the enum members, as Enum.Parse in SetEditableProperties requires.
        /// </summary>
        public override List<string> GetCustomChoices () {
            return new List<string>() { "SkillClass01", "SkillClass02", "SkillClass03", "SkillClass04", "SkillClass05", "SkillClass06", "SkillClass07", "SkillClass08", "SkillClass09", "SkillClass10",
                                        "SkillClass11", "SkillClass12", "SkillClass13", "SkillClass14", "SkillClass15", "SkillClass16", "SkillClass17", "SkillClass18", "SkillClass19", "SkillClass20",
                                        "SkillClass21", "SkillClass22", "SkillClass23", "SkillClass24", "SkillClass25", "SkillClass26", "SkillClass27", "SkillClass28", "SkillClass29", "SkillClass30" };
        }
    }

    /// <summary>
    /// Compares an unsigned tribute amount using the header comparison, which defaults to
    /// GreaterEqual.
    /// </summary>
    public class ScriptableCondition_HasTribute : ScriptableCondition {
        uint amount;                                                // The amount of tribute. [GameSerialization]

        public ScriptableCondition_HasTribute () : base(ScriptableCondition.Type.HasTribute) {
            comparison = ScriptableCondition.Comparison.GreaterEqual;       // Default.
        }

        /// <summary>
        /// Example: GreaterEqual with 200 gives "HasTribute &gt;= '200'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("HasTribute {0} '{1}'", ScriptableCondition.GetComparisonDescription(comparison), amount);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("TributeAmount", "Amount of tribute required.", amount),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            amount     = (uint)properties[0].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[1].Value);
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            amount     = reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32(amount);
        }
    }

    /// <summary>
    /// Compares the challenge level using the header comparison, which keeps the base default
    /// Equal.
    /// </summary>
    public class ScriptableCondition_IsChallenge : ScriptableCondition {
        Challenge challenge;                                        // The required challenge level. [GameSerialization]

        public ScriptableCondition_IsChallenge () : base(ScriptableCondition.Type.IsChallenge) {
        }

        /// <summary>
        /// Values 0–2 are also the positions of their display strings in GetCustomChoices.
        /// </summary>
        public enum Challenge : int {
            Normal    = 0,
            Epic      = 1,
            Legendary = 2,
        };

        /// <summary>
        /// Prints the enum name, not the display text: "IsChallenge &gt;= 'Epic'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("IsChallenge {0} '{1}'", ScriptableCondition.GetComparisonDescription(comparison), challenge);
        }

        /// <summary>
        /// Shows the current level as its display string by indexing with the enum value: Legendary
        /// (2) gives "Legendary Veteran".
        /// </summary>
        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("IsChallenge", "Challenge level required.", GetCustomChoices()[(int)challenge], GetCustomChoices()),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        /// <summary>
        /// Text that is not in the list makes IndexOf return -1, which becomes the stored level.
        /// </summary>
        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            // The choices are listed in Challenge order, so the position of the pick is the level.
            challenge  = (Challenge)GetCustomChoices().IndexOf((string)properties[0].Value);
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[1].Value);
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            // Stored as UInt32. The cast to Challenge maps 0 to 2 back to the enum.
            challenge  = (Challenge)reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32((uint)challenge);
        }

        /// <summary>
        /// The display strings differ from the enum names, so mapping is by position, and this
        /// order must stay in step with Challenge.
        /// </summary>
        public override List<string> GetCustomChoices () {
            return new List<string>() { "Normal Veteran", "Epic Veteran", "Legendary Veteran" };
        }
    }

    /// <summary>
    /// Compares a DLC id using the header comparison, explicitly set to Equal.
    /// </summary>
    public class ScriptableCondition_OwnsDLC : ScriptableCondition {
        uint dlcId;                                                 // The DLC identifier. [GameSerialization]

        public ScriptableCondition_OwnsDLC () : base(ScriptableCondition.Type.OwnsDLC) {
            comparison = ScriptableCondition.Comparison.Equal;      // Default.
        }

        /// <summary>
        /// Example: Equal with 3 gives "OwnsDLC = '3'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("OwnsDLC {0} '{1}'", ScriptableCondition.GetComparisonDescription(comparison), dlcId);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("DLC_ID", "DLC identifier.", dlcId),
                new Property("Comparator", "", ScriptableCondition.GetComparisonDescription(comparison), GetComparisonChoices()),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            dlcId      = (uint)properties[0].Value;
            comparison = ScriptableCondition.GetComparisonFromString((string)properties[1].Value);
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            dlcId      = reader.ReadUInt32();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteUInt32(dlcId);
        }
    }

    /// <summary>
    /// Tests whether a quest file is blocked; blocked = false reverses the test.
    /// </summary>
    public class ScriptableCondition_QuestBlocked : ScriptableCondition {
        string quest = "";                                          // The quest to check. [GameSerialization]
        bool blocked = true;                                        // TRUE to check if the quest is blocked, FALSE to check if it's not blocked. [GameSerialization]

        public ScriptableCondition_QuestBlocked () : base(ScriptableCondition.Type.QuestBlocked) {
            resourceType = "qst";                                   // Only files with this extension should be selectable.
        }

        /// <summary>
        /// Example: "quests/side.qst" with true gives "QuestBlocked 'side.qst', 'True'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("QuestBlocked '{0}', '{1}'", quest != "" ? System.IO.Path.GetFileName(quest) : "?", blocked);
        }

        /// <summary>
        /// Both properties share the name "QuestBlocked". SetEditableProperties reads them by
        /// index, 0 for the file and 1 for the flag, not by name.
        /// </summary>
        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("QuestBlocked", "Quest file to check.", quest, "*.qst"),
                new Property("QuestBlocked", "TRUE: Quest must be blocked.\nFALSE: Quest must not be blocked.", blocked),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            quest      = (string)properties[0].Value;
            blocked    = (bool)  properties[1].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            quest      = reader.ReadString();
            blocked    = reader.ReadBool();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(quest);
            writer.WriteBool  (blocked);
        }
    }

    /// <summary>
    /// Token test on the server; has = false checks that the server lacks it.
    /// </summary>
    public class ScriptableCondition_ServerHasToken : ScriptableCondition {
        string token = "";                                          // The token name to check. [GameSerialization]
        bool has = true;                                            // TRUE to check if the server has the token, FALSE to check if the server doesn't have the token. [GameSerialization]

        public ScriptableCondition_ServerHasToken () : base(ScriptableCondition.Type.ServerHasToken) {
        }

        /// <summary>
        /// Example: token "event" with has true gives "ServerHasToken 'event', 'True'".
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return string.Format("ServerHasToken '{0}', '{1}'", token != "" ? token : "?", has);
        }

        public override Property[] GetEditableProperties (Language language, string workingDir, string modName) {
            return new Property[] {
                new Property("TokenName", "Name of the token to check.", token),
                new Property("HasToken", "TRUE: Server must have the token.\nFALSE: Server must not have the token.", has),
                };
        }

        public override void SetEditableProperties (Language language, string workingDir, string modName, Property[] properties) {
            token      = (string)properties[0].Value;
            has        = (bool)  properties[1].Value;
        }

        public override void Read (GameReader reader) {
            base.Read(reader);

            token      = reader.ReadString();
            has        = reader.ReadBool();
        }

        public override void Write (GameWriter writer) {
            base.Write(writer);

            writer.WriteString(token);
            writer.WriteBool  (has);
        }
    }

    /// <summary>
    /// Has no fields and overrides neither Read nor Write, so its saved record is only the base
    /// header.
    /// </summary>
    public class ScriptableCondition_WaitForCompletion : ScriptableCondition {

        public ScriptableCondition_WaitForCompletion () : base(ScriptableCondition.Type.WaitForCompletion) {
        }

        /// <summary>
        /// A fixed label, since there are no fields to show.
        /// </summary>
        public override string GetDescription (Language language, string workingDir, string modName) {
            return "WaitForCompletion";
        }
    }
}
