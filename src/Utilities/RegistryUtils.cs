using Microsoft.Win32;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// Reads and writes DWORD values in the registry, such as those of the Sync key shared with
    /// the driver.
    /// </summary>
    public static class RegistryUtils
    {
        #region METHODS
        /// <summary>
        /// Answers false, leaving value alone, when the key or the value is missing or the value is
        /// no DWORD.
        /// </summary>
        public static bool ReadInt32(RegistryHive hive, string key, string name, ref int value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey subKey = baseKey.OpenSubKey(key))
            {
                object data = subKey == null ? null : subKey.GetValue(name);
                if (!(data is int))
                    return false;
                value = (int)data;
                return true;
            }
        }

        /// <summary>
        /// Writes value as a DWORD, creating the key where it is missing.
        /// </summary>
        public static void WriteInt32(RegistryHive hive, string key, string name, int value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
            using (RegistryKey subKey = baseKey.CreateSubKey(key))
                subKey.SetValue(name, value, RegistryValueKind.DWord);
        }
        #endregion
    }
}
