/*
 * Holds the registry paths for the manufacturer, the application and the installer values. Opens
 * or creates the per-application key under the current-user or local-machine hive, and reads
 * integer entries with a fallback default.
 */
using Ixdalin.Infrastructure.ArgumentGuard;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Reding and writing values in the GARTEVO Windows registry.
    /// </summary>
    public static class IxdalinRegistry
    {
        /// <summary>
        /// This is the registry key for the manufacturer.
        /// </summary>
        public static readonly string ManufacturerKeyPath = $"Software\\{Application.CompanyName}";

        public static readonly string InstalledKeyPath = "GARTEVO\\Installer\\SelectedValues";
        /// <summary>
        /// Path.Combine joins with a backslash, giving Software\&lt;company&gt;\&lt;product&gt;,
        /// the same relative path under both hives.
        /// </summary>
        public static readonly string ApplicationKeyPath = Path.Combine(ManufacturerKeyPath, Application.ProductName);

        public static RegistryKey CurrentUserKey
        {
            // Opens the key writable, or creates it if it is missing. Each access returns a new
            // RegistryKey that the caller must dispose.
            get { return Registry.CurrentUser.OpenSubKey(ApplicationKeyPath, true) ?? Registry.CurrentUser.CreateSubKey(ApplicationKeyPath); }
        }

        public static RegistryKey LocalMachineKey
        {
            get { return Registry.LocalMachine.OpenSubKey(ApplicationKeyPath, true) ?? Registry.LocalMachine.CreateSubKey(ApplicationKeyPath); }
        }

        public static int GetValue(RegistryKey root, string subKeyPath, string entryName, int defaultValue)
        {
            ArgumentGuard.VerifyNullObject(root, "root");
            ArgumentGuard.VerifyNullOrEmpty(subKeyPath, "subKeyPath");
            ArgumentGuard.VerifyNullOrEmpty(entryName, "entryName");

            using (var key = root.OpenSubKey(subKeyPath, false))
            {
                if (key != null)
                {
                    // A missing entry yields the boxed defaultValue. An entry of any type other
                    // than int makes this cast throw InvalidCastException.
                    return (int)key.GetValue(entryName, defaultValue);
                }
            }

            return defaultValue;
        }
    }
}
