/*
 * Action that holds one skill record path, shows it to the property editor as a single "*.dbr"
 * file property, and stores it after the base fields in the game stream.
 */
using System;
using Utility;
using System.IO;

namespace Common
{
    /// <summary>
    /// Casts a skill on player.
    /// </summary>
    public class ScriptableAction_CastSkill : ScriptableAction
    {
        private string dbr = "";

        public ScriptableAction_CastSkill()
            : base(ScriptableAction.Type.CastSkill)
        {
            resourceType = "dbr";
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // Shows only the file name, so "records/skills/fire.dbr" gives "CastSkill 'fire.dbr'";
            // an empty path shows "?".
            return string.Format("CastSkill '{0}'", dbr != "" ?
                Path.GetFileName(dbr) : "?");
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("SkillRecord", "Skill record to cast on the player.", dbr, "*.dbr")
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            // Index 0 must match the single property built above, and the cast assumes the editor
            // hands back a string.
            dbr = (string)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            this.dbr = reader.ReadString();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteString(this.dbr);
        }
    }
}
