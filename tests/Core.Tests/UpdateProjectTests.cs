/*
 * Tests of the update check: each test gets its own folder under FtpRoot, writes a version file
 * there and loads settings that point FTP addresses at that folder. It then constructs
 * UpdateProject while a timer answers Yes to any message box. Finally it checks which boxes
 * appeared and whether the installer reached the local install path.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The update files are read over ftp:// from the FTP server that .ci/test starts: it serves
    /// FtpRoot on 127.0.0.1:2121 to user core_test, password core_test.
    /// </summary>
    public class UpdateProjectTests : IDisposable
    {
        private const string FtpRoot = "/tmp/core_test_ftp";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder; the name is both
        /// the local directory and the path segment of the FTP address.
        /// </summary>
        private readonly string m_name = "core-update-" + Guid.NewGuid().ToString("N");
        private readonly string m_dir;
        private readonly string m_installer;

        public UpdateProjectTests()
        {
            m_dir = Path.Combine(FtpRoot, m_name);
            Directory.CreateDirectory(m_dir);
            // The settings give this as the install file name; tests check whether it exists to
            // tell whether a download happened.
            m_installer = Path.Combine(m_dir, "setup.exe");
        }

        public void Dispose()
        {
            // The recursive delete also removes the downloaded installer, the compiled executable
            // and the copied program.
            Directory.Delete(m_dir, true);
        }

        private void LoadSettings(string versionFileContent)
        {
            string versionFile = Path.Combine(m_dir, "version.txt");
            // With null no file is written, so the version address points at a missing file.
            if (versionFileContent != null)
                File.WriteAllText(versionFile, versionFileContent);
            string address = "ftp://127.0.0.1:2121/" + m_name + "/";
            TestSettings.Load(TestSettings.Xml("SQLite", "core.db", versionFile: address + "version.txt",
                installFile: address + "published.exe", installName: m_installer, ftpUser: "core_test", ftpPass: "core_test"));
        }

        /// <summary>
        /// Runs the action while a timer presses Yes in every message box; gives the captions of
        /// the boxes it answered.
        /// </summary>
        private static string[] AnsweringYes(Action action)
        {
            // Captions are joined with newlines; the split at the end turns "" into an empty array
            // and "Question\n" into ["Question"].
            string asked = string.Empty;
            // A Windows Forms timer ticks through the message loop, which a modal message box
            // keeps pumping, so Tick still runs while a box blocks the action.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                asked += box.Text + "\n";
                // Mnemonic ampersands are removed so "&Yes" matches; First throws if the box has
                // no Yes button.
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopping in finally keeps a throwing action from leaving the timer running into
                // later tests.
                timer.Stop();
            }
            return asked.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void SameVersionAsksNothingAndDownloadsNothing()
        {
            LoadSettings("1.2.3.4\r\nnotes");

            string[] asked = AnsweringYes(() => new UpdateProject("1.2.3.4"));

            Assert.Empty(asked);
            Assert.False(File.Exists(m_installer));
        }

        [Fact]
        public void NewerVersionWithShorterPartsIsOffered()
        {
            LoadSettings("1.1.0.0");

            // Compared part by part, the second part decides (1 > 0), even though the installed
            // third part, 10, is larger.
            string[] asked = AnsweringYes(() => new UpdateProject("1.0.10.0", true, "coreupdatetest"));

            Assert.Equal(new[] { "Question" }, asked);
        }

        [Theory]
        [InlineData("1.2.4")]
        [InlineData(null)]
        public void UnreadableVersionFileIsLoggedNotThrown(string versionFileContent)
        {
            LoadSettings(versionFileContent);

            string[] asked = AnsweringYes(() => new UpdateProject(1));

            Assert.Empty(asked);
            Assert.False(File.Exists(m_installer));
        }

        [Fact]
        public void HigherVersionAnsweredYesDownloadsStartsAndEndsTheProgram()
        {
            LoadSettings("1.2.3.5");
            string marker = Path.Combine(m_dir, "started.txt");
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(m_dir, "published.exe") },
                "class Setup { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"started\"); } }");
            Assert.Empty(compiled.Errors);
            string program = Path.Combine(m_dir, "coreupdatetest");
            // A copy of sleep runs for 60 seconds under the program name passed to UpdateProject;
            // the test expects it to exit within 5 seconds.
            File.Copy("/bin/sleep", program);
            Process running = Process.Start(program, "60");
            Thread.Sleep(300);

            string[] asked = AnsweringYes(() => new UpdateProject("1.2.3.4", true, "coreupdatetest"));

            Assert.Equal(new[] { "Question" }, asked);
            Assert.True(File.Exists(m_installer));
            Assert.True(running.WaitForExit(5000));
            // The installer runs in its own process, so the test polls for its marker for up to
            // 100 × 100 ms = 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }
    }
}
