/*
 * Reads the installed access-control system type and its product version from the local machine's
 * registry. GetVersion calls GetSystemType first, then picks one of two keys depending on whether
 * the type equals "BIS". Both methods log and swallow every exception, so callers get null or an
 * empty string instead of an error.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    public static class ACSHelpers
    {
        const string BISName = "BIS";

        public static string? GetSystemType(ILogger logger)
        {
            try
            {
                // The 64-bit view is opened and WOW6432Node is named in the path, so the 32-bit
                // branch is read whatever the process bitness.
                using var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                               .OpenSubKey(@"SOFTWARE\WOW6432Node\Micos\SPS\DEFAULT\Global\SystemType");
                if (key is not null && key.GetValueNames().Contains("@value"))
                {
                    return key.GetValue("@value").ToString();
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Not enough rights to get the Registry Key");
            }
            return null;
        }

        /// <summary>
        /// Get the BIS/AMS Version from the Registry
        /// </summary>
        public static string GetVersion(ILogger logger)
        {
            try
            {
                // A null or any other type goes to the second key, and because GetSystemType logs
                // on its own, one failure can log twice.
                if(GetSystemType(logger) == BISName)
                {
                    using var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                               .OpenSubKey(@"SOFTWARE\WOW6432Node\Security Systems\Access Engine");
                    if (key is not null && key.GetValueNames().Contains("ProductVersion"))
                    {
                        return key.GetValue("ProductVersion").ToString();
                    }
                }
                else
                {
                    using var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                                   .OpenSubKey(@"SOFTWARE\WOW6432Node\Ixdalin Sicherheitssysteme\Access Management System\Access Management System - Server");
                    if (key is not null && key.GetValueNames().Contains("Version"))
                    {
                        return key.GetValue("Version").ToString();
                    }
                }                              
                
            }
            catch(Exception ex)
            {
                logger.LogError(ex, "Not enough rights to get the Registry Key");
            }
            // An empty string, not null, means no version could be read.
            return "";
        }
    }
}
