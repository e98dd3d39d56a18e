/*
 * Opens subkeys of HKEY_LOCAL_MACHINE and wraps them in RegistryKeyFacade. A null return means
 * either the key is missing or opening failed with a non-critical exception, which is logged.
 * Exceptions that ExceptionHandler.IsCritical reports as critical pass through to the caller. The
 * caller owns the returned key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using log4net;
using Microsoft.Win32;

namespace Ixdalin.Utilities.Facades
{
    [ExcludeFromCodeCoverage]
    public class RegistryFacade : IRegistryFacade
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryFacade));

        public IRegistryKey LocalMachineOpenSubKey(string subKey)
        {
            // Read-only access.
            return LocalMachineOpenSubKey(subKey, isWritable: false);
        }

        public IRegistryKey LocalMachineOpenSubKey(string subKey, bool isWritable)
        {
            try
            {
                var registryKey = Registry.LocalMachine.OpenSubKey(subKey, isWritable);
                if (registryKey != null)
                {
                    return new RegistryKeyFacade(registryKey);
                }
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                Logger.Error("Failed to open registry key " + subKey + ": " + e.Message);
            }

            return null;
        }
    }
}
