/*
 * Keeps one display color per ManagedColor value in an array indexed by the enum's integer value,
 * starting from built-in defaults. Colors are saved in the "Colors" section of an ini file as
 * "R,G,B" text, keyed by the enum name. Read only overwrites entries whose saved value parses, so
 * calling it after construction layers saved settings over the defaults.
 */
using System;
using System.Drawing;
using Utility;

namespace Common
{
    /// <summary>
    /// Manages colors for display.
    /// </summary>
    public class ColorManager
    {
        /// <summary>
        /// Sized by the count of enum names, so indexing by (int)ManagedColor works only while the
        /// enum values run from zero without gaps.
        /// </summary>
        private Color[] colors = new Color[Enum.GetNames(typeof(ManagedColor)).Length];

        public ColorManager()
        {
            // Fills the array before any Read, so keys missing from the ini file keep a default.
            ResetToDefaults();
        }

        /// <summary>
        /// Writes all color settings to an ini file.
        /// </summary>
        public void Write(IniFile ini)
        {
            for (int i = 0; i < colors.Length; i++)
            {
                // Alpha is not written, so it comes back as 255 on Read; for example DarkBlue is
                // saved as "0,0,139".
                string rgb = string.Format("{0},{1},{2}", colors[i].R, colors[i].G, colors[i].B);
                ini.Write("Colors", ((ManagedColor)i).ToString(), rgb);
            }
        }

        /// <summary>
        /// Reads all color settings from an ini file.
        /// </summary>
        public void Read(IniFile ini)
        {
            for (int i = 0; i < colors.Length; i++)
            {
                string rgb = ini.Read("Colors", ((ManagedColor)i).ToString(), "");
                if (rgb != "")
                {
                    string[] splits = rgb.Split(',');
                    if (splits.Length == 3)
                    {
                        try
                        {
                            // A non-numeric part or a component above 255 throws, which the empty
                            // catch swallows, leaving the previous color in place.
                            Color color = Color.FromArgb(255, int.Parse(splits[0]), int.Parse(splits[1]), int.Parse(splits[2]));
                            colors[i] = color;
                        }
                        catch
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Resets all colors to their default values.
        /// </summary>
        public void ResetToDefaults()
        {
            colors[(int)ManagedColor.Speech] = Color.Black;
            colors[(int)ManagedColor.Continue] = Color.DarkBlue;
            colors[(int)ManagedColor.Accept] = Color.DarkGreen;
            colors[(int)ManagedColor.Decline] = Color.DarkRed;
            colors[(int)ManagedColor.End] = Color.FromArgb(50, 50, 50);
            colors[(int)ManagedColor.Link] = Color.DarkGray;
            colors[(int)ManagedColor.Generic] = Color.DarkKhaki;
            colors[(int)ManagedColor.Objective] = Color.DarkSlateBlue;
            colors[(int)ManagedColor.Reward] = Color.DarkGoldenrod;
            colors[(int)ManagedColor.Warning] = Color.LightSalmon;
            colors[(int)ManagedColor.Condition] = Color.Purple;
            colors[(int)ManagedColor.Action] = Color.SaddleBrown;
        }

        public void SetColor(ManagedColor color, Color value)
        {
            colors[(int)color] = value;
        }

        public Color GetColor(ManagedColor color)
        {
            return colors[(int)color];
        }
    }
}
