using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Core.Tools
{
    /// <summary>
    /// Reads an ini file of [SECTION] headers and KEY=VALUE lines, changes it in memory and writes
    /// it back to the same path.
    /// </summary>
    public class IniParser
    {
        #region Fields

        private readonly string m_path;
        /// <summary>
        /// Sections and their keys in the order they were read or added.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> m_sections = new Dictionary<string, Dictionary<string, string>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the file; lines starting with ';' or '#' and lines without '=' are skipped.
        /// </summary>
        public IniParser(string path)
        {
            m_path = path;
            string section = string.Empty;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (equals > 0 && line[0] != ';' && line[0] != '#')
                    AddSetting(section, line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the key to the section, or replaces its value.
        /// </summary>
        public void AddSetting(string section, string key, string value)
        {
            Dictionary<string, string> keys;
            if (!m_sections.TryGetValue(section, out keys))
            {
                keys = new Dictionary<string, string>();
                m_sections.Add(section, keys);
            }
            keys[key] = value;
        }

        /// <summary>
        /// The value of the key, or null when the section or key is missing.
        /// </summary>
        public string GetSetting(string section, string key)
        {
            Dictionary<string, string> keys;
            string value = null;
            if (m_sections.TryGetValue(section, out keys))
                keys.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The keys of the section; empty when the section is missing.
        /// </summary>
        public string[] EnumSection(string section)
        {
            Dictionary<string, string> keys;
            if (!m_sections.TryGetValue(section, out keys))
                return new string[0];
            return keys.Keys.ToArray();
        }

        /// <summary>
        /// Writes every section back to the file the parser was made with.
        /// </summary>
        public void SaveSettings()
        {
            using (StreamWriter writer = new StreamWriter(m_path, false))
            {
                foreach (KeyValuePair<string, Dictionary<string, string>> section in m_sections)
                {
                    writer.WriteLine("[" + section.Key + "]");
                    foreach (KeyValuePair<string, string> pair in section.Value)
                        writer.WriteLine(pair.Key + "=" + pair.Value);
                    writer.WriteLine();
                }
            }
        }

        #endregion
    }
}
