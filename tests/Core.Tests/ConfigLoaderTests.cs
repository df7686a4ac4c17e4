/*
 * Tests ConfigLoader.Load, which reads ClientConfig.xml beside the program, follows its
 * SettingsPath to the settings file, and reads version.cvr. The values end up in the static
 * ConfigObj and StaticData.VersionCache. The tests write the files into TestSettings.ProgramDir
 * and delete them in a finally block, so a throwing Load leaves nothing behind for the next test.
 * The error tests check the exact messages for a missing client config and for broken settings.
 */
using System;
using System.IO;
using Core.Config;
using Core.Tools;
using Xunit;

namespace Core.Tests
{
    public class ConfigLoaderTests
    {
        [Fact]
        public void LoadFollowsClientConfigBesideTheProgram()
        {
            string client = Path.Combine(TestSettings.ProgramDir, "ClientConfig.xml");
            string settings = Path.Combine(TestSettings.ProgramDir, "CoreConfig.test.xml");
            string version = Path.Combine(TestSettings.ProgramDir, "version.cvr");
            // SettingsPath holds a bare file name, which Load resolves beside the program.
            File.WriteAllText(client, "<core><SettingsPath>CoreConfig.test.xml</SettingsPath></core>");
            File.WriteAllText(settings, TestSettings.Xml("MySQL", "127.0.0.1", "user", "secret", "shop", "250", "ftp://h/v.txt", "ftp://h/setup.exe", "setup.exe"));
            // The first line is the version and the second line is the compile date.
            File.WriteAllLines(version, new[] { "1.2.3.4", "2024-05-01" });
            try
            {
                ConfigLoader.Load();
            }
            finally
            {
                File.Delete(client);
                File.Delete(settings);
                File.Delete(version);
            }

            // The log folder, file name and unique code are not among the arguments to
            // TestSettings.Xml above. Their values are the ones Load ends up with when they are
            // not given.
            Assert.Equal("logs", ConfigObj.LogFileDirectory);
            Assert.Equal("core.log", ConfigObj.LogFileName);
            // The 250 passed to Xml arrives here as an int.
            Assert.Equal(250, ConfigObj.LogFileLength);
            Assert.Equal("127.0.0.1", ConfigObj.DbHost);
            Assert.Equal("user", ConfigObj.DbUser);
            Assert.Equal("secret", ConfigObj.DbPass);
            Assert.Equal("shop", ConfigObj.DbName);
            Assert.Equal("UTF8", ConfigObj.DbUniqueCode);
            Assert.Equal("MySQL", ConfigObj.DbType);
            Assert.Equal("ftp://h/v.txt", ConfigObj.FtpVersionFileHost);
            Assert.Equal("ftp://h/setup.exe", ConfigObj.FtpInstallFileHost);
            Assert.Equal("setup.exe", ConfigObj.FtpInstallFileName);
            Assert.Equal("1.2.3.4", StaticData.VersionCache.Version);
            Assert.Equal(new DateTime(2024, 5, 1), StaticData.VersionCache.CompileDate);
        }

        [Fact]
        public void LoadWithoutClientConfigNamesBothPaths()
        {
            // No ClientConfig.xml is present, because the test above deletes its copy. Load throws
            // a plain Exception rather than a more specific type.
            Exception ex = Assert.Throws<Exception>(() => ConfigLoader.Load());

            // The expected message joins the folder and file name with a backslash, so it assumes
            // Windows paths.
            Assert.Contains(TestSettings.ProgramDir + "\\ClientConfig.xml", ex.Message);
            Assert.Contains(" or ClientConfig.xml", ex.Message);
        }

        /// <summary>
        /// The first row makes the line count non-numeric. The second row drops the DbType element
        /// altogether, yet the expected message speaks of the log config.
        /// </summary>
        [Theory]
        [InlineData("<LineCount>1000</LineCount>", "<LineCount>many</LineCount>", "Wrong Lines number in CoreConfig.xml")]
        [InlineData("<DbType>SQLite</DbType>", "", "Wrong log config in CoreConfig.xml")]
        public void BrokenSettingsAreReported(string part, string replacement, string message)
        {
            // Only the type and database are passed, so every other setting keeps the default that
            // Xml fills in.
            string xml = TestSettings.Xml("SQLite", "core.db").Replace(part, replacement);

            Exception ex = Assert.Throws<Exception>(() => TestSettings.Load(xml));

            Assert.Equal(message, ex.Message);
        }
    }
}
