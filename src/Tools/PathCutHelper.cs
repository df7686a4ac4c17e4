using System;
using System.IO;

namespace Core.Tools
{
    /// <summary>
    /// Gives the folder of the running program.
    /// </summary>
    public class PathCutHelper
    {
        /// <summary>
        /// The folder of the running program, without a trailing separator.
        /// </summary>
        public string GetExecutablePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
