using Ixdalin.Infrastructure.ArgumentGuard;

using log4net;
using log4net.Core;

using Microsoft.Win32;

using System.Linq;
using System.Security;
using System.Management;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Holds basic properties of local machine
    /// </summary>
    public static class LocalMachine
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LocalMachine));

        #region LocalMachine Registry Reader

        /// <summary>
        /// Returns the value from the registry if the subkey is found under keyPath, otherwise the default value is returned
        /// </summary>
        /// <param name="keyPath">Registry key to open</param>
        /// <param name="subKey">subKey under specified keyPath</param>
        /// <param name="defaultValue">default value if passed the method fails to get the value from registry</param>
        /// <returns>value from the registry</returns>
        public static string Read(string keyPath, string subKey, string defaultValue)
        {
            // Both arguments are checked before the registry is touched, so bad input fails early
            // rather than reading an unexpected key.
            ArgumentGuard.VerifyNullOrEmpty(keyPath, nameof(keyPath));
            ArgumentGuard.VerifyNullOrEmpty(subKey, nameof(subKey));

            // The key handle is disposed even when the value is missing; a null handle means the
            // key path does not exist.
            using (var registryKey = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                // The as cast turns a non-string value, such as a DWORD or binary entry, into null
                // instead of throwing.
                var stringValue = registryKey == null ? defaultValue : registryKey.GetValue(subKey, defaultValue) as string;
                // Catches both a non-string registry value and a null default passed through, so
                // the caller's default is returned in either case.
                if (stringValue == null)
                {
                    stringValue = defaultValue;
                }

                return stringValue;
            }
        }
        #endregion
    }
}
