using System;
using System.Drawing;

namespace Core.Tools
{
    /// <summary>
    /// Process-wide values shared by the library and the program that uses it.
    /// </summary>
    public static class StaticData
    {
        /// <summary>
        /// Version and compile date of the program, read by ConfigLoader from version.cvr.
        /// </summary>
        public static class VersionCache
        {
            private static string m_version;
            private static DateTime m_compileDate;

            public static string Version
            {
                get { return m_version; }
                set { m_version = value; }
            }

            public static DateTime CompileDate
            {
                get { return m_compileDate; }
                set { m_compileDate = value; }
            }
        }

        /// <summary>
        /// Icons set by the program; CoreBaseForm takes FormIcon when it is set.
        /// </summary>
        public static class IconsCache
        {
            private static Icon m_formIcon;

            public static Icon FormIcon
            {
                get { return m_formIcon; }
                set { m_formIcon = value; }
            }
        }
    }
}
