/*
 * Action holding an unsigned count of attribute points. It is edited as one property and written
 * as a 32-bit unsigned value after the base fields.
 */
using System;
using Utility;

namespace Common
{
    /// <summary>
    /// Gives a number of attribute points to the player.
    /// </summary>
    public class ScriptableAction_GiveAttribPoint : ScriptableAction
    {
        /// <summary>
        /// Unsigned, so a stored count cannot be negative; it starts at zero.
        /// </summary>
        private uint amount;

        public ScriptableAction_GiveAttribPoint()
            : base(ScriptableAction.Type.GiveAttributePoint)
        {
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            return string.Format("GiveAttributePoint '{0}'",
                amount);
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("NumAttributePoints", "Number of attribute points to give to the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            // The cast needs the property value to still be a boxed uint; a boxed int would throw
            // InvalidCastException.
            amount = (uint)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            // Reads the count as UInt32 to mirror Write.
            this.amount = reader.ReadUInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteUInt32(this.amount);
        }
    }
}
