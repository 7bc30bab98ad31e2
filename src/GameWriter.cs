/*
 * Wraps a BinaryWriter over a newly created or emptied file and writes each value little-endian at
 * its natural size. Close must be called to flush the data and release the file.
 */
using System.IO;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Writes the binary game files in the form GameReader reads.
    /// </summary>
    public class GameWriter
    {
        private BinaryWriter writer;

        public GameWriter(string path)
        {
            writer = new BinaryWriter(File.Create(path));
        }

        public void Close() { writer.Close(); }

        public void WriteMagic(char a, char b, char c, char d)
        {
            // Each char is cast to byte, so only its low 8 bits are kept.
            writer.Write(new byte[] { (byte)a, (byte)b, (byte)c, (byte)d });
        }

        public void WriteInt32(int value) { writer.Write(value); }
        public void WriteUInt32(uint value) { writer.Write(value); }
        public void WriteUInt8(byte value) { writer.Write(value); }
        /// <summary>
        /// A bool takes one byte, 1 or 0.
        /// </summary>
        public void WriteBool(bool value) { writer.Write((byte)(value ? 1 : 0)); }
        public void WriteFloat(float value) { writer.Write(value); }

        public void WriteString(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // The prefix is the UTF-8 byte count, not the char count; "é" writes 2.
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        public void WriteWString(string value)
        {
            // Unlike WriteString, the prefix counts UTF-16 chars: "ab" writes 2, then 4 bytes.
            writer.Write(value.Length);
            writer.Write(Encoding.Unicode.GetBytes(value));
        }

        public uint Tell() { return (uint)writer.BaseStream.Position; }

        public void Seek(uint position) { writer.BaseStream.Position = position; }
    }
}
