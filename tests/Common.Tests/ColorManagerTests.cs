/*
 * Checks that ColorManager stores its colour slots in an IniFile and reads them back, and that
 * malformed entries leave the current colour in place. The first test seeds the file with an
 * unrelated Window section, writes the colours, reads them into a fresh manager and then inspects
 * the raw file. The second test writes bad entries straight into the Colors section before
 * reading.
 */
using System.Drawing;
using System.IO;
using Common;
using Utility;
using Xunit;

namespace Common.Tests
{
    public class ColorManagerTests
    {
        [Fact]
        public void Colours_WrittenToAnIniFile_ReadBackIntoANewManager()
        {
            string path = Path.Combine(TestUtil.TempDir(), "settings.ini");
            // The Window section is written before the colours so the later asserts can show that
            // Write adds to the existing file rather than replacing it.
            File.WriteAllText(path, "[Window]\nWidth=800\n");
            ColorManager colors = new ColorManager();
            // The defaults are checked before any change, so the round trip below compares slots
            // left at their defaults as well as the one that was changed.
            Assert.Equal(Color.Black.ToArgb(), colors.GetColor(ManagedColor.Speech).ToArgb());
            Assert.Equal(Color.SaddleBrown.ToArgb(), colors.GetColor(ManagedColor.Action).ToArgb());
            colors.SetColor(ManagedColor.Link, Color.FromArgb(10, 20, 30));
            colors.Write(new IniFile(path));

            ColorManager back = new ColorManager();
            back.Read(new IniFile(path));
            // Looping over every ManagedColor value means a slot added to the enum is covered
            // without changing the test.
            foreach (ManagedColor slot in System.Enum.GetValues(typeof(ManagedColor)))
            {
                Assert.Equal(colors.GetColor(slot).ToArgb(), back.GetColor(slot).ToArgb());
            }
            Assert.Equal("800", new IniFile(path).Read("Window", "Width", ""));
            // Link was set to (10, 20, 30) and is stored as red, green and blue joined by commas,
            // with no alpha part.
            Assert.Equal("10,20,30", new IniFile(path).Read("Colors", "Link", ""));
            // Width exists only under Window, so getting the fallback here shows that keys are
            // looked up per section.
            Assert.Equal("none", new IniFile(path).Read("Colors", "Width", "none"));
        }

        [Fact]
        public void BadColourEntries_KeepTheCurrentColour()
        {
            string path = Path.Combine(TestUtil.TempDir(), "settings.ini");
            IniFile ini = new IniFile(path);
            // Each entry breaks one rule: two parts instead of three, parts that are not numbers,
            // and a component of 300, which is above 255. Decline is well formed and serves as the
            // control that does get applied.
            ini.Write("Colors", "Speech", "1,2");
            ini.Write("Colors", "Continue", "a,b,c");
            ini.Write("Colors", "Accept", "1,2,300");
            ini.Write("Colors", "Decline", "1,2,3");

            ColorManager colors = new ColorManager();
            colors.Read(ini);

            Assert.Equal(Color.Black.ToArgb(), colors.GetColor(ManagedColor.Speech).ToArgb());
            Assert.Equal(Color.DarkBlue.ToArgb(), colors.GetColor(ManagedColor.Continue).ToArgb());
            Assert.Equal(Color.DarkGreen.ToArgb(), colors.GetColor(ManagedColor.Accept).ToArgb());
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), colors.GetColor(ManagedColor.Decline).ToArgb());
        }
    }
}
