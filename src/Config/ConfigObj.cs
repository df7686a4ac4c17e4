/*
 * Holds process-wide settings in static fields: log file location and length, database connection
 * values, and FTP values for the update project. ConfigLoader.LoadConfiguration fills them from
 * the server config XML, and the connection classes read the database values when they connect, so
 * loading must happen before any connection is made. Nothing is validated on set; until loaded,
 * strings are null and LogFileLength is 0. Because the state is static, a second load overwrites
 * values only for sections present in the new file.
 */
namespace Core.Config
{
    public static class ConfigObj
    {
        #region LogFile
        private static string m_workingDirectory;
        private static string logFileName;
        private static string logFileDirectory;
        /// <summary>
        /// Parsed as an int from the LineCount element; a non-numeric value stops loading with an
        /// exception.
        /// </summary>
        private static int logFileLength;
        #endregion

        #region DBConfig

        /// <summary>
        /// For SQLite this holds the database file name rather than a server host.
        /// </summary>
        private static string dbHost;
        private static string dbUser;
        private static string dbPass;
        private static string dbName;
        /// <summary>
        /// Read from the Unicode element and passed to Firebird as the Charset.
        /// </summary>
        private static string m_dbUniqueCode;
        /// <summary>
        /// Compared case-sensitively with the ConnectionsTypes constants to choose the connection
        /// class.
        /// </summary>
        private static string m_dbType;

        #endregion

        #region Update project config
        private static string ftpUser;
        private static string ftpPass;
        private static string ftpVersionFileHost;
        private static string ftpInstallFileHost;
        private static string ftpInstallFileName;
        #endregion

        public static string WorkingDirectory
        {
            get { return m_workingDirectory; }
            set { m_workingDirectory = value; }
        }

        public static string LogFileName
        {
            get { return logFileName; }
            set { logFileName = value; }
        }

        public static string LogFileDirectory
        {
            get { return logFileDirectory; }
            set { logFileDirectory = value; }
        }

        public static int LogFileLength
        {
            get { return logFileLength; }
            set { logFileLength = value; }
        }

        public static string DbHost
        {
            get { return dbHost; }
            set { dbHost = value; }
        }

        public static string DbUser
        {
            get { return dbUser; }
            set { dbUser = value; }
        }

        public static string DbPass
        {
            get { return dbPass; }
            set { dbPass = value; }
        }

        public static string DbName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        public static string DbUniqueCode
        {
            get { return m_dbUniqueCode; }
            set { m_dbUniqueCode = value; }
        }

        public static string DbType
        {
            get { return m_dbType; }
            set { m_dbType = value; }
        }

        public static string FtpUser
        {
            get { return ftpUser; }
            set { ftpUser = value; }
        }

        public static string FtpPass
        {
            get { return ftpPass; }
            set { ftpPass = value; }
        }

        public static string FtpVersionFileHost
        {
            get { return ftpVersionFileHost; }
            set { ftpVersionFileHost = value; }
        }

        public static string FtpInstallFileHost
        {
            get { return ftpInstallFileHost; }
            set { ftpInstallFileHost = value; }
        }

        public static string FtpInstallFileName
        {
            get { return ftpInstallFileName; }
            set { ftpInstallFileName = value; }
        }
    }
}
