using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Core.Config;
using log4net;
using Core.Forms;

namespace Core
{
    /// <summary>
    /// Atnajinimų skaičiavimo klasė
    /// </summary>
    public class UpdateProject
    {
        /// <summary>
        /// FTP failo versijos kintamasis
        /// </summary>
        private int m_ftpVersion = 0;
        /// <summary>
        /// Dabartinės versijos kintamasis
        /// </summary>
        private int m_curentVersion = 0;
        /// <summary>
        /// FTP failo versija dalimis
        /// </summary>
        private Version m_ftpVersionParts = null;
        /// <summary>
        /// Dabartinė versija dalimis, kai ji duota tekstu; kai null, lyginami skaičiai
        /// </summary>
        private Version m_curentVersionParts = null;
        /// <summary>
        /// Anglų kalbos kintamasis
        /// </summary>
        private bool m_english = false;
        /// <summary>
        /// Proceso vardo kintamasis
        /// </summary>
        private string m_processName = string.Empty;
        /// <summary>
        /// Žurnalo kintamasis
        /// </summary>
        private ILog m_log = LogManager.GetLogger(typeof(UpdateProject));

        /// <summary>
        /// Atnaujinimų konstruktorius
        /// </summary>
        /// <param name="currentVersion">Dabartės integruoto kodo versija</param>

        public UpdateProject(int currentVersion)
        {
            // The whole check, the question and any download run inside the constructor while this
            // waiting form is open. It closes when they finish.
            using (WaitingForm2 waitingForm = new WaitingForm2("Atsiunčiamas atnaujinimas"))
            {
                m_curentVersion = currentVersion;
                this.GetVersionFileFromFtp();
            }
        }

        /// <summary>
        /// Atnaujinimų konstruktorius
        /// </summary>
        /// <param name="currentVersion">Dabartės integruoto kodo versija string</param>
        public UpdateProject(string currentVersion)
        {
            using (WaitingForm2 waitingForm = new WaitingForm2("Atsiunčiamas atnaujinimas"))
            {
                // A null or empty version, or one without exactly four dot-separated parts,
                // returns without a check and without an error.
                if (string.IsNullOrEmpty(currentVersion))
                    return;
                string[] versionParts = currentVersion.Split('.');
                if (versionParts.Length != 4)
                    return;

                try
                {
                    m_curentVersionParts = new Version(currentVersion);
                    this.GetVersionFileFromFtp();
                }
                catch (Exception ex)
                {
                    // The caller gets a plain Exception whose message is the full text of the
                    // original, stack trace included.
                    throw new Exception(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Atnaujinimų konstruktorius
        /// </summary>
        /// <param name="currentVersion">Dabartės integruoto kodo versija string</param>
        /// <param name="english">Anglų kalbos kintamasis</param>
        /// <param name="processName">Procesų vardų kintamasis</param>
        public UpdateProject(string currentVersion, bool english, string processName)
        {
            // Shows no waiting form and logs failures instead of throwing. Language and process
            // name are set only in this constructor.
            m_english = english;
            m_processName = processName;
            if (string.IsNullOrEmpty(currentVersion))
                return;

            string[] versionParts = currentVersion.Split('.');
            if (versionParts.Length != 4)
                return;

            try
            {
                m_curentVersionParts = new Version(currentVersion);
                this.GetVersionFileFromFtp();
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
        }

        /// <summary>
        /// Atsisiųsti versijos failą iš FTP ir palyginti versijas
        /// </summary>
        private void GetVersionFileFromFtp()
        {
            try
            {
                WebRequest wRq = WebRequest.Create(ConfigObj.FtpVersionFileHost);
                // Credentials are sent only when both user and password are non-empty.
                if (!string.IsNullOrEmpty(ConfigObj.FtpUser) && !string.IsNullOrEmpty(ConfigObj.FtpPass))
                    wRq.Credentials = new NetworkCredential(ConfigObj.FtpUser, ConfigObj.FtpPass);
                using (WebResponse wRs = wRq.GetResponse())
                using (StreamReader sr = new StreamReader(wRs.GetResponseStream()))
                {
                    string version = sr.ReadToEnd();
                    if (!string.IsNullOrEmpty(version))
                        this.ParseVersionToInt(version);
                }
            }
            catch (Exception ex)
            {
                // Any network failure is logged and swallowed: no question appears and the caller
                // is not told.
                m_log.Error(ex);
            }
        }

        /// <summary>
        /// Konvertuoti versiją į skaičius ir palyginti su dabartine
        /// </summary>
        /// <param name="version">versija integruoto kodo</param>
        private void ParseVersionToInt(string version)
        {
            if (string.IsNullOrEmpty(version))
                return;
            // Only the first line is read. Lines must end with CRLF, or later lines stay part of
            // the first.
            string[] lines = Regex.Split(version, "\r\n");
            string[] versionParts = lines[0].Split('.');
            try
            {
                // Versijos lyginamos dalimis (1.1.0.0 naujesnė už 1.0.10.0); sujungtas skaičius lieka
                // tik dabartinei versijai, duotai skaičiumi.
                m_ftpVersionParts = new Version(int.Parse(versionParts[0]), int.Parse(versionParts[1]), int.Parse(versionParts[2]), int.Parse(versionParts[3]));
                if (m_curentVersionParts == null)
                {
                    // A long join such as "10.20.300.4000" gives 10203004000, beyond int, so
                    // int.Parse throws and the error is logged.
                    m_ftpVersion = int.Parse(string.Format("{0}{1}{2}{3}", versionParts[0], versionParts[1], versionParts[2], versionParts[3]));
                }
                this.CompareVersions();

            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
        }

        /// <summary>
        /// Palyginti versijas - jei ftp versija didesnė tada daryti ką reikia
        /// Atnaujinti - paliotoji versija didesnė
        /// Neatnajinti - jei dabartinė didesnė
        /// </summary>
        private void CompareVersions()
        {
            // Only a strictly newer FTP version prompts. An equal or older one does nothing.
            if (m_curentVersionParts != null ? m_ftpVersionParts > m_curentVersionParts : m_ftpVersion > m_curentVersion)
            {
                string msg = "Rasta atnajinimų. Ar norite atnaujinti dabar?";
                string caption = "Klausimas";
                if (m_english)
                {
                    msg = "Found update. Do you want install now?";
                    caption = "Question";
                }

                if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    using (WaitingForm2 waitingForm = new WaitingForm2("Downloading update...", "Please wait..."))
                    {
                        try
                        {
                            WebClient wc = new WebClient();
                            if (!string.IsNullOrEmpty(ConfigObj.FtpUser) && !string.IsNullOrEmpty(ConfigObj.FtpPass))
                                wc.Credentials = new NetworkCredential(ConfigObj.FtpUser, ConfigObj.FtpPass);
                            // If the install file name is relative, it resolves against the
                            // current directory here and when RunUpdate starts it. An existing
                            // file is overwritten.
                            wc.DownloadFile(ConfigObj.FtpInstallFileHost, ConfigObj.FtpInstallFileName);
                            this.RunUpdate();
                        }
                        catch (Exception ex)
                        {
                            m_log.Error(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pradėti atnaujinti
        /// </summary>
        private void RunUpdate()
        {
            // The installer starts before any process is killed, so ending this application, if
            // its name matches, comes last.
            Process processinstall = new Process();
            processinstall.StartInfo.FileName = ConfigObj.FtpInstallFileName;
            processinstall.Start();
            // Every process with this name is ended by Kill, without a normal close. The first two
            // constructors leave the name empty.
            Process[] processes = Process.GetProcessesByName(m_processName);
            foreach (Process proc in processes)
            {
                proc.Kill();
            }

        }
    }
}
