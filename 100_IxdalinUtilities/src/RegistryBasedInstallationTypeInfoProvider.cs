/*
 * Stores and reads the viewer-edition marker as a string value under a fixed product key beneath
 * HKEY_LOCAL_MACHINE. Set writes the marker into the existing key, Get returns the raw value, and
 * Is reads the value itself and compares it with the marker ordinally, ignoring case. Is logs
 * details at debug level or one short line otherwise. LogInstallationAndConfigurationType runs Is
 * on a fresh instance and logs its answer next to a configuration flag passed in by the caller.
 */
using System;
using System.IO;

using log4net;

using JetBrains.Annotations;
using Microsoft.Win32;

namespace Ixdalin.Utilities {
    public class RegistryBasedInstallationTypeInfoProvider : IInstallationTypeInfoProvider {
        [NotNull]
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryBasedInstallationTypeInfoProvider));
        
        /// <summary>
        /// Builds the path relative to HKEY_LOCAL_MACHINE; on Windows Path.Combine joins with a
        /// backslash, giving Software\manufacturer\product as the registry expects.
        /// </summary>
        [NotNull]
        private string PowerViewerSubKeyPath {
            get {
                var productKeyPath = Path.Combine(SoftwareKey,ManufacturerKey);
                productKeyPath = Path.Combine(productKeyPath,ProductNameRegistryKey);
                return productKeyPath;
            }
        }
        [NotNull]
        private const string SoftwareKey = "Software";
        
        [NotNull] 
        private const string ManufacturerKey = "Ixdalin Sicherheitssysteme GmbH";
        
        [NotNull]
        private const string ProductNameRegistryKey = "Ixdalin Video Management System";

        [NotNull]
        private const string InstallationTypeRegistryValueName = "InstallationType";
        
        [NotNull]
        private const string InstallationTypeRegistryValueData = "Viewer Edition";

        public string GetInstallationTypePowerViewer() {
            using (var subKey = Registry.LocalMachine.OpenSubKey(this.PowerViewerSubKeyPath, false)) {
                if (subKey != null) {
                    // The default argument makes a missing value come back as an empty string; a
                    // value stored with a non-string registry type makes the cast throw.
                    return (string)subKey.GetValue(InstallationTypeRegistryValueName, string.Empty);
                }
            }
            return string.Empty;
        }

        public void SetInstallationTypePowerViewer() {
            
            // The key is opened for writing but never created: if it is absent, subKey is null and
            // nothing is written.
            using (var subKey = Registry.LocalMachine.OpenSubKey(this.PowerViewerSubKeyPath, true)) {
                subKey?.SetValue(InstallationTypeRegistryValueName, InstallationTypeRegistryValueData);
            }
        }

        public bool IsInstallationTypePowerViewer() {
            using (var subKey = Registry.LocalMachine.OpenSubKey(this.PowerViewerSubKeyPath, false)) {

                if (subKey == null) {
                    // Exactly one message is logged per outcome: the full key path at debug level,
                    // otherwise a shorter info line.
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.DebugFormat("GARTEVO Viewer | No RegistryKey: '{0}' found.", this.PowerViewerSubKeyPath);
                    }
                    else
                    {
                        Logger.Info("GARTEVO Viewer | installation: no info found.");
                    }
                    return false;
                }


                // Reads through the key already open here instead of calling
                // GetInstallationTypePowerViewer, which would open it again.
                var installationType = (string)subKey.GetValue(InstallationTypeRegistryValueName, string.Empty);
                // Example: the marker text in any letter case matches and returns true; an empty
                // or missing value falls through to false.
                if (String.Compare(installationType, InstallationTypeRegistryValueData, StringComparison.OrdinalIgnoreCase) == 0) {
                    if (Logger.IsDebugEnabled)
                    {
                        // The subKey argument formats as the key's full name, hive included.
                        Logger.DebugFormat(
                            "GARTEVO Viewer | RegistryKey: '{0}' - ValueName: '{1}' - ValueData: '{2}' - Installation Type is a GARTEVO Viewer Edition.",
                            subKey,
                            InstallationTypeRegistryValueName,
                            installationType);
                    }
                    else
                    {
                        Logger.Info("GARTEVO Viewer | installation: PVC edition  found.");
                    }
                    return true;
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat(
                        "GARTEVO Viewer | RegistryKey: '{0}' - ValueName: '{1}' - ValueData: '{2}' - Installation Type is a GARTEVO Standard Edition.",
                        subKey,
                        InstallationTypeRegistryValueName,
                        installationType);
                }
                else
                {
                    Logger.Info("GARTEVO Viewer | installation: non GARTEVO Viewer edition  found.");
                }
                return false;
            }
        }

        public static void LogInstallationAndConfigurationType(bool isPowerViewerConfiguration)
        {
            // The installation check always goes through a new registry-based instance, so the
            // isolated-storage marker plays no part; only the configuration line depends on the
            // argument.
            var info = new RegistryBasedInstallationTypeInfoProvider();
            var isPowerViewerInstallation = info.IsInstallationTypePowerViewer();
            Logger.Info("================================================================================");
            Logger.InfoFormat("====================  Installation type: {0}   =======================", isPowerViewerInstallation ? "GARTEVO Viewer " : "Standard GARTEVO");
            Logger.InfoFormat("====================  Configuration type: {0}  =======================", isPowerViewerConfiguration ? "GARTEVO Viewer " : "Standard GARTEVO");
            Logger.Info("================================================================================");
        }
    }
}
