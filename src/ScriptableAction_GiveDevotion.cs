/*
 * Action holding a signed count of devotion points. It is edited as one integer property and
 * written as a 32-bit integer after the base fields.
 */
using System;
using Utility;

namespace Common
{
    /// <summary>
    /// Gives a number of devotion points to the player.
    /// </summary>
    public class ScriptableAction_GiveDevotion : ScriptableAction
    {
        private int amount;

        public ScriptableAction_GiveDevotion()
            : base(ScriptableAction.Type.GiveDevotion)
        {
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // The label reads GiveDevotionPoint, so an amount of 3 gives "GiveDevotionPoint '3'".
            return string.Format("GiveDevotionPoint '{0}'",
                amount);
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("NumDevotionPoints", "Number of devotion points to give to the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            // Unboxes index 0 as int, matching the single property GetEditableProperties builds
            // from the int field.
            amount = (int)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            // Read order mirrors Write: base fields first, then the amount.
            this.amount = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteInt32(this.amount);
        }
    }
}
