/*
 * Loads application settings at startup in a fixed order: it finds the client config, reads from
 * it the path of the server config, copies that file's sections into ConfigObj, then reads the
 * version file and configures log4net. Load() resolves the server config path itself, while
 * Load(string) takes it as given; both then run the same three steps. Missing config files end
 * loading with an exception, while a missing version file or log4net file is skipped.
 */
using System;
using System.Xml;
using Core.Tools;
using System.IO;

namespace Core
{
    public static class ConfigLoader
    {
        #region Attributes

        /// <summary>
        /// Shared by both Load overloads; it must be set before LoadConfiguration reads it.
        /// </summary>
        private static string m_configServerFilePath = null;
        /// <summary>
        /// Computed once when the class is first used, by joining the executable directory with a
        /// backslash.
        /// </summary>
        private readonly static string CLIENT_SETTINGS_PATH = new PathCutHelper().GetExecutablePath() + "\\ClientConfig.xml";
        /// <summary>
        /// Resolved against the process's current directory, which can differ from the executable
        /// directory.
        /// </summary>
        private readonly static string CLIENT_SETTINGS_RELATIVE_PATH = "ClientConfig.xml"; 
        private readonly static string VERSION_FILE_PATH = new PathCutHelper().GetExecutablePath() + "\\version.cvr";

        #endregion

        #region Methods

        public static void Load()
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(CLIENT_SETTINGS_PATH);
            }
            catch
            {
                try
                {
                    xmlDoc.Load(CLIENT_SETTINGS_RELATIVE_PATH);
                }
                catch(Exception ex)
                {
                    throw new Exception(String.Format("Not found {0} or {1}", CLIENT_SETTINGS_PATH, CLIENT_SETTINGS_RELATIVE_PATH));
                }
            }
            XmlNodeList nodes = xmlDoc.SelectNodes("/core");
            foreach (XmlNode node in nodes)
            {
                // The root element is core, so this runs at most once; a missing SettingsPath
                // element throws NullReferenceException, and a different root leaves the path at
                // its earlier value, null on a first call, which makes the next line throw.
                m_configServerFilePath = node["SettingsPath"].InnerText;
            }
            // A path with no colon has no drive letter and is taken as relative: "CoreConfig.xml"
            // becomes the executable directory plus "\CoreConfig.xml", while
            // "D:\cfg\CoreConfig.xml" is kept.
            if (m_configServerFilePath.IndexOf(":") == -1)
                m_configServerFilePath = new PathCutHelper().GetExecutablePath() + "\\" + m_configServerFilePath;

            
                // LoadConfiguration runs first so ConfigObj is filled before anything else; the
                // last two steps do not depend on it.
                LoadConfiguration();
                LoadVersionFile();
                LoadLog4netConfig();
         }

        private static void LoadLog4netConfig()
        {
            String dirInfoPath = new PathCutHelper().GetExecutablePath() + "\\";
            // Searches the executable directory and every subdirectory, and only the first match
            // is used.
            String[] files = Directory.GetFiles(dirInfoPath, "*.log4net.xml", SearchOption.AllDirectories);
            if (files == null || files.Length == 0)
                return;
            FileInfo fileInfo = new FileInfo(files[0]);
            log4net.Config.XmlConfigurator.Configure(fileInfo);
        }

        public static void Load(String fullCoreConfigPath)
        {
            m_configServerFilePath = fullCoreConfigPath;
            LoadConfiguration();
            LoadVersionFile();
            LoadLog4netConfig();
        }

        private static void LoadVersionFile()
        {
            if (!File.Exists(VERSION_FILE_PATH))
            {
                return;
            }
            try
            {
                // Line one is the version and line two the compile date, parsed with the current
                // culture; a short file or bad date is swallowed, which can leave Version set
                // without CompileDate.
                var lines = File.ReadAllLines(VERSION_FILE_PATH);
                StaticData.VersionCache.Version = lines[0];
                StaticData.VersionCache.CompileDate = System.Convert.ToDateTime(lines[1]);
            }
            catch
            {
            }
        }

        private static void LoadConfiguration()
        {
           XmlDocument xmlDoc = new XmlDocument();
           try
           {
               xmlDoc.Load(m_configServerFilePath);
           }
           catch (Exception ex)
           {
               throw new Exception(String.Format("Not found {0}", m_configServerFilePath));
           }


            XmlNodeList nodes;

           /*
            * Do loadu informacji o LOGACH
            */
            nodes = xmlDoc.SelectNodes("/core/LogConfig");
            // Each section is optional and a missing one leaves its ConfigObj values unchanged;
            // here a missing DirName or FileName throws NullReferenceException outside the try.
            foreach (XmlNode node in nodes)
            {
                Config.ConfigObj.LogFileDirectory = node["DirName"].InnerText;
                Config.ConfigObj.LogFileName = node["FileName"].InnerText;
                try
                {
                    Config.ConfigObj.LogFileLength = int.Parse(node["LineCount"].InnerText);
                }catch(Exception ex)
                {
                    throw new Exception("Wrong Lines number in CoreConfig.xml");
                }

            }
           /*
            * Informacja o DB
            */           
            nodes = xmlDoc.SelectNodes("/core/DBConfig");
            foreach (XmlNode node in nodes)
            {
                try
                {
                    // A missing child element raises NullReferenceException, which is rethrown
                    // with a general message; values assigned before it keep their new contents.
                    Config.ConfigObj.DbHost = node["Host"].InnerText;
                    Config.ConfigObj.DbUser = node["User"].InnerText;
                    Config.ConfigObj.DbPass = node["Pass"].InnerText;
                    Config.ConfigObj.DbName = node["DBName"].InnerText;
                    Config.ConfigObj.DbUniqueCode = node["Unicode"].InnerText;
                    Config.ConfigObj.DbType = node["DbType"].InnerText;
                }
                catch (Exception ex)
                {
                    throw new Exception("Wrong log config in CoreConfig.xml");
                }
            }
            
            nodes = xmlDoc.SelectNodes("/core/UpdateProject");
            foreach (XmlNode node in nodes)
            {
                try
                {
                    Config.ConfigObj.FtpInstallFileHost = node["FtpInstallHost"].InnerText;
                    Config.ConfigObj.FtpVersionFileHost = node["FtpVersionFileHost"].InnerText;
                    Config.ConfigObj.FtpPass = node["FtpPass"].InnerText;
                    Config.ConfigObj.FtpUser = node["FtpUser"].InnerText;
                    Config.ConfigObj.FtpInstallFileName = node["InstallFileName"].InnerText;
                }
                catch (Exception ex)
                {
                    throw new Exception("Wrong UpdateVersion config in CoreConfig.xml");
                }
            }               
        }

        #endregion
    }
}
