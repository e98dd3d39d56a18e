/*
 * Reads installation facts from the 64-bit view of the local machine registry. GetSystemType
 * returns the "@value" entry of a system-type key. GetVersion uses that result to choose which
 * product key and which value name hold the version string. Both methods log and absorb exceptions
 * from registry access. Callers therefore get null for the system type, or an empty string for the
 * version, rather than an exception.
 */
using System;
using System.Linq;
using System.Security.Principal;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.Common
{
	public static class ACSHelpers
	{
        /// <summary>
        /// Only this exact, case-sensitive system type selects the Access Engine key in GetVersion.
        /// Any other value, including null, selects the Access Management System server key.
        /// </summary>
        private const string BISName = "BIS";

        public static string GetSystemType(ILogger logger)
        {
            try
            {

                var registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                using var key = registryKey.OpenSubKey(@"SOFTWARE\WOW6432Node\Micos\SPS\DEFAULT\Global\SystemType");
                if (key != null && key.GetValueNames().Contains("@value"))
                {
                    return key.GetValue("@value").ToString();
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex,"Not enough rights to get the Registry Key",  Array.Empty<object>());
            }
            // Reached when the key or its "@value" entry is missing, as well as after a logged
            // failure.
            return null;
        }

        public static string GetVersion(ILogger logger)
        {
            try
            {
                // GetSystemType catches its own exceptions, so the catch below only covers the
                // version key reads in this method.
                if (GetSystemType(logger) == BISName)
                {

                    var registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    using var key = registryKey.OpenSubKey(@"SOFTWARE\WOW6432Node\Security Systems\Access Engine");
                    if (key != null && key.GetValueNames().Contains("ProductVersion"))
                    {
                        return key.GetValue("ProductVersion").ToString();
                    }
                }
                else
                {
                    var registryKeyAms = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    using var keyAms = registryKeyAms.OpenSubKey(@"SOFTWARE\WOW6432Node\Ixdalin Sicherheitssysteme\Access Management System\Access Management System - Server");
                    if (keyAms != null && keyAms.GetValueNames().Contains("Version"))
                    {
                        return keyAms.GetValue("Version").ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex,"Not enough rights to get the Registry Key", Array.Empty<object>());
            }
            return "";
        }
    }
}
