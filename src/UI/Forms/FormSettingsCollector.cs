using System;
using System.Collections.Generic;
using System.IO;
using Core.Tools;
using System.IO.Ports;
using System.Windows.Forms;

namespace Core.UI.Forms
{
    /// <summary>
    /// Paskutinių formos nustatymų iš failo skaitymo rašymo klasė
    /// </summary>
    public static class FormSettingsCollector
    {
        /// <summary>
        /// Aplinkos kelio sudėtinė dalis kur bus saugomi failae
        /// </summary>
        private const string FOLDER_NAME = "FormsSettings";
        /// <summary>
        /// User settings per form code, kept in memory for the whole process. SaveSettings writes
        /// one entry to disk, and LoadSettings fills one from it.
        /// </summary>
        private static Dictionary<string, FormSettings> m_formSettings = new Dictionary<string, FormSettings>();
        /// <summary>
        /// Formos numatytieji nustatymai, nenaršvus spausti ant formos
        /// </summary>
        private static Dictionary<string, FormSettings> m_defaultFormSettings = new Dictionary<string, FormSettings>();
        /// <summary>
        /// Numatyti formos nustatymai - overridint pradines formos pozicijas
        /// </summary>
        /// <param name="formUniqueCode">Formos unikalus kodas</param>
        /// <param name="settings">Nustatymai</param>
        public static void DefaultFormSettings(string formUniqueCode, FormSettings settings)
        {
            // A null or empty code stores nothing, so forms without a code never get defaults.
            if (string.IsNullOrEmpty(formUniqueCode))
                return;

            // Remove on a missing key does nothing, so this replaces any entry and Add never meets
            // a duplicate key.
            m_defaultFormSettings.Remove(formUniqueCode);
            m_defaultFormSettings.Add(formUniqueCode, settings);
        }

        /// <summary>
        /// Vartotojo pasirinktos formos paskutinės pozicijos
        /// </summary>
        /// <param name="formUniqueCode">Formos unikalus kodas</param>
        /// <param name="settings">Nustatymai</param>
        public static void UserFormSettings(string formUniqueCode, FormSettings settings)
        {
            if (string.IsNullOrEmpty(formUniqueCode))
                return;

            m_formSettings.Remove(formUniqueCode);
            m_formSettings.Add(formUniqueCode, settings);
        }

        /// <summary>
        /// Gauti formos numatytus nustatymus su nurodytu unikaliu kodu
        /// </summary>
        /// <param name="formUniqueCode">unikalus formos kodas</param>
        /// <returns>Formos numatyti nustatymai</returns>
        public static FormSettings GetDefaultFormSettings(string formUniqueCode)
        {
            if (string.IsNullOrEmpty(formUniqueCode))
                return null;

            FormSettings settings = null;
            // An unknown code leaves settings null, the same result as an empty code.
            m_defaultFormSettings.TryGetValue(formUniqueCode, out settings);

            return settings;
        }

        /// <summary>
        /// Gauti paskutinius, vartotojo padarytus nustatymus formai
        /// </summary>
        /// <param name="formUniqueCode">unikalus formos kodas</param>
        /// <returns>Formos nustatymai, paskutiniai, vartotojo padaryti nustatymai</returns>
        public static FormSettings GetFormSettings(string formUniqueCode)
        {
            if (string.IsNullOrEmpty(formUniqueCode))
                return null;

            FormSettings settings = null;
            m_formSettings.TryGetValue(formUniqueCode, out settings);

            return settings;
        }

        /// <summary>
        /// Išsaugoti paskutinius vartotojo formos nustatymus į formos nustatymų failą
        /// </summary>
        /// <param name="formUniqueCode">formos pavadinimas</param>
        public static void SaveSettings(string formUniqueCode)
        {
            if (string.IsNullOrEmpty(formUniqueCode))
                return;

            FormSettings settings = null;
            // With no recorded settings, nothing is written and an existing file stays as it was.
            if (!m_formSettings.TryGetValue(formUniqueCode, out settings))
                return;

            string executablePath = new Tools.PathCutHelper().GetExecutablePath();

            if (!Directory.Exists(executablePath + "\\" + FOLDER_NAME))
                Directory.CreateDirectory(executablePath + "\\" + FOLDER_NAME);

            // The code "Core.UI.FilterSystem.Forms.ColumnViewForm" gives
            // executablePath\FormsSettings\Core.UI.FilterSystem.Forms.ColumnViewForm.ini, so the
            // code must be valid as a file name.
            string settingsFilePath = executablePath + "\\" + FOLDER_NAME + "\\" + formUniqueCode + ".ini";
            // The file is rebuilt from empty each time, so sections for grids or columns no longer
            // present do not survive.
            File.Delete(settingsFilePath);
            StreamWriter writer = new StreamWriter(settingsFilePath);
            writer.Close();
            IniParser ini = new IniParser(settingsFilePath);
            ini.AddSetting("SIZE", "HEIGHT", settings.SizeHeight.ToString());
            ini.AddSetting("SIZE", "WIDTH", settings.SizeWidth.ToString());
            ini.AddSetting("LOCATION", "X", settings.LocationX.ToString());
            ini.AddSetting("LOCATION", "Y", settings.LocationY.ToString());
            ini.AddSetting("STATE", "MAXIMIZED", settings.Maximized.ToString());

            // Each grid key becomes a section with entries keyed by list index: "MGrid" with [120,
            // 80] writes 0=120 and 1=80. A key named SIZE, LOCATION or STATE would share those
            // sections.
            foreach (string key in settings.Grids.Keys)
            {
                List<int> columns = settings.Grids[key];
                for (int i = 0; i < columns.Count; i++)
                {
                    ini.AddSetting(key, i.ToString(), columns[i].ToString());
                }
            }

            ini.SaveSettings();
        }

        /// <summary>
        /// Užkrauti paskutinius formos nustatymus
        /// </summary>
        /// <param name="formUniqueCode">formos kodas</param>
        /// <param name="gridNames">gridų pavadinimai (gauname iš reflekcijos)</param>
        public static void LoadSettings(string formUniqueCode, List<string> gridNames)
        {
            if (string.IsNullOrEmpty(formUniqueCode))
                return;

            string executablePath = new Tools.PathCutHelper().GetExecutablePath();
            string settingsFilePath = executablePath + "\\" + FOLDER_NAME + "\\" + formUniqueCode + ".ini";

            // With no file nothing changes, and settings already held for this code remain.
            if (!File.Exists(settingsFilePath))
                return;

            IniParser ini = new IniParser(settingsFilePath);

            FormSettings settings = new FormSettings();
            // Non-numeric text throws out of this method, and nothing is stored for the form.
            settings.SizeHeight = Convert.ToInt32(ini.GetSetting("SIZE", "HEIGHT"));
            settings.SizeWidth = Convert.ToInt32(ini.GetSetting("SIZE", "WIDTH"));
            settings.LocationY = Convert.ToInt32(ini.GetSetting("LOCATION", "Y"));
            settings.LocationX = Convert.ToInt32(ini.GetSetting("LOCATION", "X"));
            settings.Maximized = Convert.ToBoolean(ini.GetSetting("STATE", "MAXIMIZED"));

            foreach (string gridName in gridNames)
            {
                string[] result = ini.EnumSection(gridName);
                // Keys are column numbers: sorted as numbers, so "10" comes after "9".
                Array.Sort(result, (x, y) => Convert.ToInt32(x).CompareTo(Convert.ToInt32(y)));

                List<int> columns = new List<int>();
                foreach (string r in result)
                {
                    columns.Add(Convert.ToInt32(ini.GetSetting(gridName, r)));
                }
                // Grids is new here, so a name repeated in gridNames makes Add throw.
                settings.Grids.Add(gridName, columns);
            }

            // The entry is replaced only after every value has been parsed.
            m_formSettings.Remove(formUniqueCode);
            m_formSettings.Add(formUniqueCode, settings);
        }
    }
}
