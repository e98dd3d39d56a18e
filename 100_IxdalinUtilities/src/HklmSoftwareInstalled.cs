/*
 * Reads one string entry from the installer's selected-values key under HKEY_LOCAL_MACHINE,
 * returning the caller's default when the entry cannot be read as a string.
 */
using Ixdalin.Infrastructure.ArgumentGuard;
using log4net;
using Microsoft.Win32;
using System;

namespace Ixdalin.Utilities
{
    public static class HklmSoftwareInstalled
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(HklmSoftwareInstalled));

        public static string Read(string subKey, string defaultValue)
        {
            ArgumentGuard.VerifyNullOrEmpty(subKey, "subKey");

            // On a 64-bit operating system the path goes through Wow6432Node, the 32-bit registry
            // view of Software.
            string key = Environment.Is64BitOperatingSystem ? @"Software\Wow6432Node\" : @"Software\";
            key += IxdalinRegistry.InstalledKeyPath;

            using (var registryKey = Registry.LocalMachine.OpenSubKey(key))
            {
                var value = registryKey == null ? defaultValue : registryKey.GetValue(subKey, defaultValue) as string;

                // Reached when the entry exists but is not a string, or when defaultValue is null.
                // A missing key or entry with a non-null default returns that default without a
                // warning.
                if (value == null)
                {
                    value = defaultValue;
                    Logger.WarnFormat("Registry key not found, value set to default. Key={0}\\{1}, Value={2}", key, subKey, value);
                }

                return value;
            }
        }
    }
}
