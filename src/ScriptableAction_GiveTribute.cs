/*
 * Action holding a signed tribute amount. It is edited as one integer property and written as a
 * 32-bit integer after the base fields.
 */
using System;
using Utility;

namespace Common
{
    /// <summary>
    /// Gives tribute to the player.
    /// </summary>
    public class ScriptableAction_GiveTribute : ScriptableAction
    {
        /// <summary>
        /// Signed so one action can either give or take: by the property text, 50 gives tribute and
        /// -50 takes it.
        /// </summary>
        private int amount;

        public ScriptableAction_GiveTribute()
            : base(ScriptableAction.Type.GiveTribute)
        {
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // For example an amount of -50 gives "GiveTribute '-50'".
            return string.Format("GiveTribute '{0}'",
                amount);
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("TributeAmount", "Amount of tribute to give to (positive) or take from (negative) the player.", amount)
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            amount = (int)properties[0].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            // Must stay in step with Write, which emits the amount right after the base data.
            this.amount = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteInt32(this.amount);
        }
    }
}
