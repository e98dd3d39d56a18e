using System;
using log4net;
using Microsoft.Win32;

using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// All paths are relative to HKEY_CURRENT_USER, so settings are per user.
    /// </summary>
    public static class CurrentUser
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CurrentUser));

        /// <summary>
        /// Deletes the specified value if it exists.
        /// </summary>
        /// <param name="subKey">
        /// The name of the value to delete.
        /// </param>
        public static void Delete(string subKey)
        {
            Delete(IxdalinRegistry.ManufacturerKeyPath, subKey);
        }

        /// <summary>
        /// Deletes the specified value if it exists.
        /// </summary>
        /// <param name="keyPath">
        /// The key path in the registry were values are stored.
        /// </param>
        /// <param name="subKey">
        /// The name of the value to delete.
        /// </param>
        public static void Delete(string keyPath, string subKey)
        {
            ArgumentGuard.VerifyNullOrEmpty(subKey, "subKey");

            // The key must be opened writable, because DeleteValue fails on a read-only handle.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
            {
                // DeleteValue throws if the value does not exist, so this check makes deleting a
                // missing value a no-op. A missing key path also does nothing.
                if (key?.GetValue(subKey) != null)
                {
                    key.DeleteValue(subKey);
                }
            }
        }

        /// <summary>
        /// Retrieves the specified value.
        /// </summary>
        /// <param name="subKey">
        /// The name of the value to retrieve.
        /// </param>
        /// <param name="defaultValue">
        /// The value to return if subKey does not exist.
        /// </param>
        /// <returns>
        /// The value of the subkey, or defaultValue if subKey does not exist.
        /// </returns>
        public static string Read(string subKey, string defaultValue)
        {
            return Read(IxdalinRegistry.ManufacturerKeyPath, subKey, defaultValue);
        }

        /// <summary>
        /// Retrieves the specified value.
        /// </summary>
        /// <param name="keyPath">
        /// The key path in the registry were values are stored.
        /// </param>
        /// <param name="subKey">
        /// The name of the value to retrieve.
        /// </param>
        /// <param name="defaultValue">
        /// The value to return if subKey does not exist.
        /// </param>
        /// <returns>
        /// The value of the subkey, or defaultValue if subKey does not exist.
        /// </returns>
        public static string Read(string keyPath, string subKey, string defaultValue)
        {
            ArgumentGuard.VerifyNullOrEmpty(keyPath, "keyPath");
            ArgumentGuard.VerifyNullOrEmpty(subKey, "subKey");

            // Opened read-only. This returns null if the path does not exist.
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                // A value stored as a non-string type (DWORD, binary) casts to null here, so it is
                // treated as missing and the default is returned. When the key path is absent and
                // defaultValue is non-null, nothing is logged.
                string valueToReturn = (registryKey == null) ? defaultValue : registryKey.GetValue(subKey) as string;

                if (valueToReturn == null)
                {
                    valueToReturn = defaultValue;
                    Logger.InfoFormat("Registry key not found, value set to default. Key={0}\\{1}, Value={2}", keyPath, subKey, valueToReturn);
                }

                return valueToReturn;
            }
        }

        /// <summary>
        /// Saves the specified value under the given key path.
        /// </summary>
        /// <param name="keyPath">
        /// The key path in the registry were values are stored.
        /// </param>
        /// <param name="subKey">
        /// The name of the value to save.
        /// </param>
        /// <param name="keyValue">
        /// The value to be saved.
        /// </param>
        public static void Save(string keyPath, string subKey, string keyValue)
        {
            ArgumentGuard.VerifyNullOrEmpty(keyPath, "keyPath");
            ArgumentGuard.VerifyNullOrEmpty(subKey, "subKey");

            // Creates any missing keys along the path, or opens the existing key for writing.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                try
                {
                    // Stores a string value. A null keyValue throws here, is logged and then
                    // rethrown.
                    registryKey.SetValue(subKey, keyValue);
                }
                catch (Exception)
                {
                    Logger.WarnFormat("Cannot access registry key. Key={0}\\{1}", keyPath, subKey);
                    // Rethrows with the original stack trace. The log entry only adds the key
                    // path.
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves a registry key in the current user
        /// </summary>
        /// <param name="subKey">
        /// The name of the value to save.
        /// </param>
        /// <param name="keyValue">
        /// The value to be saved.
        /// </param>
        public static void Save(string subKey, string keyValue)
        {
            Save(IxdalinRegistry.ManufacturerKeyPath, subKey, keyValue);
        }    
    }
}
