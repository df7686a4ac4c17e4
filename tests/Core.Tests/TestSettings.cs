using System.IO;
using Core;
using Core.Tools;
using Xunit;

// The library keeps its settings in static classes and its files beside the program: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    /// <summary>
    /// Writes settings files the way a program ships them and loads them through ConfigLoader.
    /// </summary>
    internal static class TestSettings
    {
        public static readonly string ProgramDir = new PathCutHelper().GetExecutablePath();

        public static string Xml(string dbType, string host, string user = "", string pass = "", string dbName = "",
            string lineCount = "1000", string versionFile = "", string installFile = "", string installName = "",
            string ftpUser = "", string ftpPass = "")
        {
            return "<core><LogConfig><DirName>logs</DirName><FileName>core.log</FileName><LineCount>" + lineCount + "</LineCount></LogConfig>"
                + "<DBConfig><Host>" + host + "</Host><User>" + user + "</User><Pass>" + pass + "</Pass><DBName>" + dbName
                + "</DBName><Unicode>UTF8</Unicode><DbType>" + dbType + "</DbType></DBConfig>"
                + "<UpdateProject><FtpInstallHost>" + installFile + "</FtpInstallHost><FtpVersionFileHost>" + versionFile
                + "</FtpVersionFileHost><FtpPass>" + ftpPass + "</FtpPass><FtpUser>" + ftpUser + "</FtpUser><InstallFileName>" + installName + "</InstallFileName></UpdateProject></core>";
        }

        /// <summary>
        /// Writes the settings to a temporary file and loads them with ConfigLoader.Load(path).
        /// </summary>
        public static void Load(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            try
            {
                ConfigLoader.Load(path);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
