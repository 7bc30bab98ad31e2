using System;
using System.IO;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Reads the binary game files (quests and their scriptables): little-endian numbers and
    /// length-prefixed strings, as GameWriter writes them. A file that can't be opened leaves the
    /// reader closed, which IsOpen reports; it does not throw.
    /// </summary>
    public class GameReader
    {
        private BinaryReader reader;

        public GameReader(string path)
        {
            try
            {
                reader = new BinaryReader(File.OpenRead(path));
            }
            catch (Exception)
            {
                reader = null;
            }
        }

        public bool IsOpen() { return reader != null; }

        public void Close()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
        }

        /// <summary>
        /// True when the next four bytes are the four characters given.
        /// </summary>
        public bool ReadMagic(char a, char b, char c, char d)
        {
            byte[] magic = reader.ReadBytes(4);
            return magic.Length == 4 && magic[0] == a && magic[1] == b && magic[2] == c && magic[3] == d;
        }

        public int ReadInt32() { return reader.ReadInt32(); }
        public uint ReadUInt32() { return reader.ReadUInt32(); }
        public byte ReadUInt8() { return reader.ReadByte(); }
        public bool ReadBool() { return reader.ReadByte() != 0; }
        public float ReadFloat() { return reader.ReadSingle(); }

        /// <summary>
        /// Int32 byte count, then the text in UTF-8.
        /// </summary>
        public string ReadString()
        {
            return Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
        }

        /// <summary>
        /// Int32 count of UTF-16 code units, then the text in UTF-16LE.
        /// </summary>
        public string ReadWString()
        {
            return Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadInt32() * 2));
        }

        /// <summary>
        /// The form of quest texts before version 7: Int32 byte count, then the text in UTF-16LE.
        /// Nothing writes it any more.
        /// </summary>
        public string ReadUnicodeString()
        {
            return Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadInt32()));
        }
    }
}
