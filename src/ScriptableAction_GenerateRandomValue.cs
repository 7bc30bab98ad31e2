/*
 * Action that stores a named random value range as a name and two integers. They are edited as
 * three properties and written after the base fields in the order name, min, max.
 */
using System;
using Utility;

namespace Common
{
    public class ScriptableAction_GenerateRandomValue : ScriptableAction
    {
        private int min;
        private int max;
        private string name = "";

        public ScriptableAction_GenerateRandomValue()
            : base(ScriptableAction.Type.GenerateRandomValue)
        {
            resourceType = "dbr";
        }

        public override string GetDescription(Language language, string workingDir, string modName)
        {
            // For example name "roll", min 1 and max 6 give "GenerateRandomValue 'roll', (min: 1,
            // max: 6)".
            return string.Format("GenerateRandomValue '{0}', (min: {1}, max: {2})",
                name, min, max);
        }

        public override Property[] GetEditableProperties(Language language,
            string workingDir, string modName)
        {
            return new Property[]
            {
                new Property("Name", "Identifying name of random value.", name),
                new Property("Min", "Minimum value of random value.", min),
                new Property("Max", "Maximum value of random value", max)
            };
        }

        public override void SetEditableProperties(Language language,
            string workingDir, string modName, Property[] properties)
        {
            // Relies on the property order built in GetEditableProperties: 0 is the name, 1 the
            // minimum, 2 the maximum, each cast back to the type it was created with.
            name = (string)properties[0].Value;
            min = (int)properties[1].Value;
            max = (int)properties[2].Value;
        }

        public override void Read(GameReader reader)
        {
            base.Read(reader);
            // Reads the fields in the same order Write emits them; changing one side alone shifts
            // every later value in the stream.
            this.name = reader.ReadString();
            this.min = reader.ReadInt32();
            this.max = reader.ReadInt32();
        }

        public override void Write(GameWriter writer)
        {
            base.Write(writer);
            writer.WriteString(this.name);
            writer.WriteInt32(this.min);
            writer.WriteInt32(this.max);
        }
    }
}
