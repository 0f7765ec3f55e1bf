using System;

namespace JalvaTec.Framework.Win32
{
    /// <summary>
    /// Registry hive a value is read from or written to.
    /// </summary>
    public enum RegistryRoot
    {
        LocalMachine,
        CurrentUser
    }

    /// <summary>
    /// Reads and writes single registry values by hive, key path and value name.
    /// </summary>
    public static class Registry
    {
        /// <summary>
        /// Returns defaultValue when the key or the value does not exist.
        /// </summary>
        public static object Read(RegistryRoot root, string subKey, string name, object defaultValue)
        {
            using (var key = Open(root).OpenSubKey(subKey, false))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        /// <summary>
        /// Creates the key when it does not exist yet.
        /// </summary>
        public static void Write(RegistryRoot root, string subKey, string name, object value)
        {
            using (var key = Open(root).CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
        }

        private static Microsoft.Win32.RegistryKey Open(RegistryRoot root)
        {
            return root == RegistryRoot.CurrentUser ? Microsoft.Win32.Registry.CurrentUser : Microsoft.Win32.Registry.LocalMachine;
        }
    }
}
