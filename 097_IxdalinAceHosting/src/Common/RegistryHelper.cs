using System;
using System.Globalization;
using Microsoft.Win32;

namespace Ixdalin.Ace.Hosting.Common
{
    /// <summary>
    /// Reads the values the ACE services keep in the Windows registry (HKEY_LOCAL_MACHINE, 64-bit view).
    /// </summary>
    public static class RegistryHelper
    {
        // The system's default language, as a hexadecimal locale id such as "0409".
        private const string LanguagePath = @"SYSTEM\CurrentControlSet\Control\Nls\Language";
        private const string LanguageValueName = "Default";

        /// <summary>
        /// Reads a string value.
        /// </summary>
        /// <exception cref="InvalidOperationException">The key or the value does not exist.</exception>
        public static string LoadKeyValue(string path, string name)
        {
            using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using var key = localMachine.OpenSubKey(path);

            return key?.GetValue(name) as string
                ?? throw new InvalidOperationException($"Registry value {name} not found in {path}.");
        }

        /// <summary>
        /// Gets the locale id (LCID) of the system's default language.
        /// </summary>
        public static int GetLocaleId()
        {
            return int.Parse(LoadKeyValue(LanguagePath, LanguageValueName), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
    }
}
