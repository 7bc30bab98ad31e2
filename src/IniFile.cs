/*
 * Keeps key=value entries under [section] headers, reloading the whole file on every call and, on
 * Write, saving all lines back at once. Read and Write both use Find, which gives the entry's line
 * or the spot after the section's last non-blank line. A missing file reads as empty, so the first
 * Write creates it.
 */
using System.Collections.Generic;
using System.IO;

namespace Utility
{
    /// <summary>
    /// A settings file of "[section]" headers and "key=value" lines. Each Write saves the file.
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Returns the line index of the key in the section, or -1; insertAt is where a new key of
        /// that section goes, or -1 when the section is missing.
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int insertAt)
        {
            insertAt = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                // Lines are trimmed, so indented headers and keys still match; names are compared
                // case-sensitively.
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A repeated header turns inSection on again, so keys in a later block of the
                    // same name are found, and insertAt moves into that block.
                    inSection = line.Substring(1, line.Length - 2).Trim() == section;
                }
                else if (inSection)
                {
                    int equals = line.IndexOf('=');
                    // equals > 0 skips lines that begin with '='. On duplicate keys the first one
                    // wins.
                    if (equals > 0 && line.Substring(0, equals).Trim() == key)
                    {
                        return i;
                    }
                }

                // For "[a]", "x=1", "", "[b]", insertAt for a ends at 2, so a new key goes after
                // x=1 and before the blank line. The header alone sets it, so an empty section
                // still gets header + 1.
                if (inSection && line != "")
                {
                    insertAt = i + 1;
                }
            }
            return -1;
        }

        private List<string> Load()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        public string Read(string section, string key, string defaultValue)
        {
            List<string> lines = Load();
            int insertAt;
            int index = Find(lines, section, key, out insertAt);
            if (index == -1)
            {
                return defaultValue;
            }
            string line = lines[index];
            // The value is everything after the first '=', trimmed, so "k = a=b" reads "a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public void Write(string section, string key, string value)
        {
            List<string> lines = Load();
            int insertAt;
            int index = Find(lines, section, key, out insertAt);
            string entry = key + "=" + value;
            if (index != -1)
            {
                lines[index] = entry;
            }
            else if (insertAt != -1)
            {
                lines.Insert(insertAt, entry);
            }
            else
            {
                // A missing section is appended at the end of the file with its one entry.
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(path, lines.ToArray());
        }
    }
}
