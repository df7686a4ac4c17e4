/*
 * Checks license keys against a MySQL keys table, tied to a fingerprint of the current machine.
 * GetHardwareID builds the fingerprint from the system drive's volume serial and total size, using
 * MD5, a 5-bit encoding and the machine name. ActivateFromFile reads a key from serial.txt next to
 * the executable, or asks for one through SecurityFormPreparer if that file is absent. TryActivate
 * binds an unbound key to the fingerprint, and accepts a bound key only on this machine.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Core.Forms;
using Core.Tools.SecuritySystem.UI;
using log4net;
using MySql.Data.MySqlClient;

namespace Core.Tools.SecuritySystem
{
    public class SecurityHelper
    {
        #region Fields

        /// <summary>
        /// Lookup table for bin5ToB36: index 0–25 hold 'A'–'Z' and 26–35 hold '0'–'9'. Only indexes
        /// 0–31 are ever used, so '6'–'9' never appear in the output.
        /// </summary>
        private readonly char[] _alphabet;

        #endregion Fields

        #region Private Logs

        private ILog m_log = LogManager.GetLogger(typeof(SecurityHelper));

        #endregion

        #region Constructors

        /// <summary>
        /// Each character is its index plus the code of 'A' or '0', so index 2 is 'C' and index 28
        /// is '2'.
        /// </summary>
        public SecurityHelper()
        {
            _alphabet = new char[36];

            // [A-Z]
            for (var i = 0; i < 26; i++) _alphabet[i] = Convert.ToChar(i + Convert.ToInt16('A'));

            // [0-9]
            for (var i = 0; i < 10; i++) _alphabet[i + 26] = Convert.ToChar(i + Convert.ToInt16('0'));
        }

        #endregion

        #region Private methods

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetVolumeInformation(
           string rootPathName, 
           StringBuilder volumeNameBuffer,
           int volumeNameSize, out int volumeSerialNumber,
           out uint maximumComponentLength, out uint fileSystemFlags,
           StringBuilder fileSystemNameBuffer, int nFileSystemNameSize);

        [DllImport("kernel32.dll")]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName,
            out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        #endregion

        #region Public methods

        /// <summary>
        /// Produces text shaped like "XXXX-XXXX_MACHINENAME". The volume serial is a signed int and
        /// may print with a minus sign. It is joined with the disk size as decimal text and hashed.
        /// Six characters taken from that hash are followed by two taken from a hash of those six.
        /// The result is split into groups of four. Because the machine name is included, renaming
        /// the computer changes the ID.
        /// </summary>
        public string GetHardwareID()
        {
            var s1 = getVolumeSerial(Environment.SystemDirectory.Substring(0, 1)); // C:\
            var s2 = getDiskSize();

            // getHash returns 45 characters: 32 hex digits × 7 bits is 224 bits, which gives 45
            // groups of 5. So Substring(2, 6) here and Substring(5, 2) on the next line stay in
            // range.
            var s = getHash(s1 + s2.ToString()).Substring(2, 6);
            s += getHash(s).Substring(5, 2);
            s = separateText(s, 4, "-");

            return $"{s}_{Environment.MachineName}";
        }

        /// <summary>
        /// If serial.txt is missing, a warning appears and the key form opens modally. An accepted
        /// key is written to the file. A rejected key (false) makes the method call itself and
        /// prompt again. Cancel or Escape leaves null and returns false. If the file exists, only
        /// its first line is tested and no form is shown.
        /// </summary>
        public bool ActivateFromFile()
        {
            var exePath = new PathCutHelper().GetExecutablePath();
            exePath += "\\serial.txt";

            if (!File.Exists(exePath))
            {
                bool? activated = false;

                new WarningBox("Programa nėra aktyvuota arba neteisingas raktas!");

                var preaparer = new SecurityFormPreparer();

                // The handler copies the result before PrepareForm returns, because PrepareForm
                // blocks in ShowDialog until the form closes.
                preaparer.Closed += delegate { activated = preaparer.KeyActivated; };
                preaparer.PrepareForm();

                if (activated ?? false)
                {
                    var sw = new StreamWriter(exePath);
                    sw.WriteLine(preaparer.MKeyTextBox.Text);
                    sw.Close();

                    new WarningBox("Programa sėkmingai akyvuota!");
                }
                else if (activated == false) return ActivateFromFile();

                return activated ?? false;
            }

            var lines = File.ReadAllLines(exePath);
            if (lines.Length < 1) return false;

            return TryActivate(lines[0]);
        }

        /// <summary>
        /// Gives false for an empty key, a failed connection, an unknown key, or a key bound to a
        /// different fingerprint. It gives true for an unbound key or one bound to this machine.
        /// </summary>
        public bool TryActivate(string serial)
        {
            var hw = GetHardwareID();
            if (string.IsNullOrEmpty(serial) || string.IsNullOrEmpty(hw)) return false;

            MySqlConnection mySql = null;
            MySqlCommand myCommand = null;

            string serverIp = "203.0.113.10";
            string database = "license_db";
            string username = "DB_USER";
            string password = "DB_PASSWORD";

            string connectionString = "SERVER=" + serverIp + ";DATABASE=" + database +
                ";UID=" + username + ";PASSWORD=" + password + ";";

            mySql = new MySqlConnection(connectionString);

            try
            {
                mySql.Open();
            }
            catch (Exception exc)
            {       
                m_log.Error(exc);
                new ErrorBox("Nenustatyta klaida!");
                return false;
            }

            var cmStr = "SELECT * FROM `keys` WHERE SERIAL_NR = @serial";
            myCommand = new MySqlCommand(cmStr, mySql);
            myCommand.Parameters.AddWithValue("@serial", serial);
            // SELECT * is read by position. Column 0 must be the ID, column 1 the serial and
            // column 2 the hardware ID.
            var myReader = myCommand.ExecuteReader();

            SerialInfo si = null;

            while (myReader.Read())
            {
                si = new SerialInfo();
                si.Id = myReader.GetInt32(0);
                si.SerialNr = myReader.GetString(1);
                // "as string" turns a database NULL into null, which marks a key that no machine
                // has claimed yet.
                si.HardwareId = myReader.GetValue(2) as string;
                
                break;  // current code supports only one serial per device
            }

            myReader.Close();
            if (si == null)
            {
                mySql.Close();
                return false;
            }

            // On a key's first use this fingerprint is stored, so later checks from other machines
            // fail. The last-use time is saved as local time text.
            if (si.HardwareId == null)
            {
                myCommand = new MySqlCommand("UPDATE `keys` SET HARDWARE_ID = @hardwareId, LAST_USE_DATE = @lastUseDate WHERE ID = @id", mySql);
                myCommand.Parameters.AddWithValue("@hardwareId", hw);
                myCommand.Parameters.AddWithValue("@lastUseDate", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
                myCommand.Parameters.AddWithValue("@id", si.Id);
                myCommand.ExecuteNonQuery();
                mySql.Close();
                return true;
            }

            // string.Equals is an ordinal, case-sensitive comparison of the whole ID, machine name
            // included.
            if (si.HardwareId.Equals(hw))
            {
                myCommand = new MySqlCommand("UPDATE `keys` SET LAST_USE_DATE = @lastUseDate WHERE ID = @id", mySql);
                myCommand.Parameters.AddWithValue("@lastUseDate", DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"));
                myCommand.Parameters.AddWithValue("@id", si.Id);
                myCommand.ExecuteNonQuery();
                mySql.Close();
                return true;
            }

            mySql.Close();
            return false;
        }

        #region Hidden Code Uncommented

        private string getHash(string s)
        {
            return encodeText(getHashValue(s));
        }

        /// <summary>
        /// Writes each character as 7 bits, then reads the bits back in groups of 5, padding the
        /// last group on the right. Example: "A" is 65, or 1000001. The groups are 10000 (16, 'Q')
        /// and 01000 (8, 'I'), giving "QI".
        /// </summary>
        private string encodeText(string s)
        {
            var s1 = s.Replace(Convert.ToChar(10).ToString(), string.Empty); // odstranujú sa nové riadky
            var s2 = string.Empty;

            for (var i = 0; i < s1.Length; i++)
            {
                s2 += intToBin(Convert.ToByte(s1[i]), 7);      // konverzia z ASCII hodnôt do binárnych 
            }                                                       // kvôli zachovaniu unikátnosti výsledného kódu

            var w5 = string.Empty;
            var s3 = string.Empty;

            // Once five or fewer bits remain, safeSubstring returns empty, which ends the loop.
            while (s2.Length > 0)
            {
                w5 = safeSubstring(s2, 0, 5);
                s2 = safeSubstring(s2, 5, 0);
                w5 = w5.PadRight(5, '0');
                s3 = s3 + bin5ToB36(w5);
            }
            return s3;
        }

        private char bin5ToB36(string w5)
        {
            var dec = Convert.ToInt16(w5, 2);
            return _alphabet[dec];
        }

        /// <summary>
        /// Writes the low numBits bits, most significant first: 5 with 7 bits gives "0000101".
        /// </summary>
        private static string intToBin(int number, int numBits)
        {
            var result = new char[numBits];
            var bit = numBits - 1;
            for (var i = 0; i < numBits; i++)
            {
                if ((number & (1 << i)) != 0)
                {
                    result[bit] = '1';
                }
                else
                {
                    result[bit] = '0';
                }
                bit--;
            }
            return new string(result);
        }

        /// <summary>
        /// Length 0 means "to the end". A start past the end gives empty, and a length that runs
        /// past the end is cut to what remains.
        /// </summary>
        private static string safeSubstring(string s, int start, int length)
        {
            if (length == 0) length = s.Length - start;
            if (length < 0) length = 0;
            if (start > s.Length) return string.Empty;
            if (start < 0) start = 0;
            if (start + length > s.Length) return s.Substring(start);
            return s.Substring(start, length);
        }

        /// <summary>
        /// Puts the separator before every numChars-th character except the first, e.g. "ABCDEFGH"
        /// with 4 gives "ABCD-EFGH".
        /// </summary>
        private static string separateText(string s, int numChars, string separator)
        {
            var result = string.Empty;
            var cnt = 0;
            for (var i = 0; i < s.Length; i++)
            {
                if (cnt != 0 && cnt % numChars == 0)
                {
                    result += separator;
                }
                result = result + s[i];
                cnt++;
            }
            return result;
        }

        /// <summary>
        /// Returns MD5 over the system default code page bytes as 32 uppercase hex digits. Null or
        /// empty input returns a fixed 32-character constant instead, so the output length is the
        /// same either way.
        /// </summary>
        private static string getHashValue(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return "5CACAD0D1C88626D74B30C1ADC2951E8";
            }

            var md5 = new MD5CryptoServiceProvider();
            var textToHash = Encoding.Default.GetBytes(s);
            var result = md5.ComputeHash(textToHash);

            var sb = BitConverter.ToString(result);
            sb = sb.Replace("-", string.Empty);
            sb = sb.ToUpperInvariant();

            return sb;
        }

        private static int getVolumeSerial(string drive)
        {
            var volumeName = new StringBuilder(300);
            uint maxComponentLength, fileSystemFlags;
            var fileSystemName = new StringBuilder(300);
            int serialNumber;

            GetVolumeInformation(drive + ":\\", volumeName, volumeName.Capacity, out serialNumber,
                out maxComponentLength, out fileSystemFlags, fileSystemName, fileSystemName.Capacity);
            return serialNumber;
        }

        private static ulong getDiskSize()
        {
            ulong lpFreeBytesAvailable, totalNbBytes, lpTotalNumberOfFreeBytes;
            GetDiskFreeSpaceEx(Environment.SystemDirectory.Substring(0, 1) + @":\", out lpFreeBytesAvailable,
                out totalNbBytes, out lpTotalNumberOfFreeBytes);
            return totalNbBytes;
        }

        #endregion
        #endregion
    }
}
