using System;
using System.Collections.Generic;
using System.IO;

namespace ObjectDockSDK.Utils
{
    /// <summary>
    /// Reads and writes one INI file as the Windows profile functions do: section and key names are
    /// case-insensitive, a default is read only where the file or key is missing, and a write
    /// changes that one value and keeps every other line of the file.
    /// </summary>
    public class IniReader
    {
        readonly string file;

        public IniReader(string file)
        {
            this.file = file;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            if (!File.Exists(file))
                return defaultValue;
            string[] lines = File.ReadAllLines(file);
            int end;
            int i = Find(lines, section, key, out end);
            return i < 0 ? defaultValue : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>Reads back what Write(bool) wrote.</summary>
        public bool ReadBoolean(string section, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ReadString(section, key, null), out value) ? value : defaultValue;
        }

        public void Write(string section, string key, bool value)
        {
            Write(section, key, value.ToString());
        }

        /// <summary>Replaces the key's value, or adds the key, and the section where it is missing.</summary>
        public void Write(string section, string key, string value)
        {
            List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
            string line = key + "=" + value;
            int end;
            int i = Find(lines, section, key, out end);
            if (i >= 0)
                lines[i] = line;
            else if (end >= 0)
                lines.Insert(end, line);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// Gives the index of the key's line in the section, or -1. end is the index after the
        /// section's last non-blank line, or -1 where the file has no such section.
        /// </summary>
        static int Find(IList<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                        end = i + 1;
                }
                else if (inSection && line.Length > 0)
                {
                    end = i + 1;
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }
    }
}
