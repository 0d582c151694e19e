using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace SOLDARIA
{
    /// <summary>
    /// Reads INI files in managed code with the contract of the Win32 GetPrivateProfileString.
    /// </summary>
    public class InitINIFile
    {
        private string m_sIniFilePath;

        public InitINIFile()
        {
            m_sIniFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            m_sIniFilePath = String.Format("{0}\\{1}", m_sIniFilePath, "LNR_STRINGS.ini");
        }

        /// <summary>
        /// Copies the key's value, or the default when the file, section or key is missing, into
        /// retVal, cut to size - 1 characters, and returns the number of characters copied.
        /// Section and key names match without regard to case; a value in quotes loses them.
        /// </summary>
        public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string sValue = def ?? "";
            if (File.Exists(filePath))
            {
                bool bInSection = false;
                foreach (string sRawLine in File.ReadAllLines(filePath))
                {
                    string sLine = sRawLine.Trim();
                    if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                    {
                        bInSection = String.Equals(sLine.Substring(1, sLine.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int nEquals = sLine.IndexOf('=');
                    if (bInSection && nEquals > 0 && String.Equals(sLine.Substring(0, nEquals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        sValue = sLine.Substring(nEquals + 1).Trim();
                        if (sValue.Length >= 2 && sValue[0] == '"' && sValue[sValue.Length - 1] == '"')
                        {
                            sValue = sValue.Substring(1, sValue.Length - 2);
                        }
                        break;
                    }
                }
            }
            if (sValue.Length > size - 1)
            {
                sValue = sValue.Substring(0, Math.Max(size - 1, 0));
            }
            retVal.Clear();
            retVal.Append(sValue);
            return sValue.Length;
        }

        /// <summary>
        /// Reads a key from LNR_STRINGS.ini beside the program, with the given default.
        /// </summary>
        public string IniReadValue(string Section, string Key, string sDefaultVal)
        {
            StringBuilder temp = new StringBuilder("", 50000);
            GetPrivateProfileString(Section, Key, sDefaultVal, temp, temp.MaxCapacity, m_sIniFilePath);
            return temp.ToString();
        }
    }
}
