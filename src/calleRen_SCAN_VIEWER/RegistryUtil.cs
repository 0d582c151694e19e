using Microsoft.Win32;

namespace calleRen_SCAN_VIEWER
{
    /// <summary>
    /// Reads the editor's options under HKEY_CURRENT_USER\SubKey.
    /// </summary>
    public class RegistryUtil
    {
        public string SubKey;

        /// <summary>
        /// Returns the named value as a string, or null when the key or value is missing.
        /// </summary>
        public string Read(string KeyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
            {
                if (key == null)
                {
                    return null;
                }
                object value = key.GetValue(KeyName);
                return value == null ? null : value.ToString();
            }
        }
    }
}
