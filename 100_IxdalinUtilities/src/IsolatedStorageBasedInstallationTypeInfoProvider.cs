/*
 * Records and checks whether this installation is the viewer edition by keeping a one-line text
 * file in a machine-wide isolated store for the assembly. Set writes the marker text, Get reads
 * back the first line, and Is combines an existence check with Get and an ordinal,
 * case-insensitive comparison against the same marker. Each method opens and disposes its own
 * store handle, so no state is kept between calls.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

using log4net;

using JetBrains.Annotations;

namespace Ixdalin.Utilities {
    public class IsolatedStorageBasedInstallationTypeInfoProvider : IInstallationTypeInfoProvider {
        [NotNull]
        private static readonly ILog Logger = LogManager.GetLogger(typeof(IsolatedStorageBasedInstallationTypeInfoProvider));
        
        [NotNull]
        private const string InstallationTypeStorageValueName = "InstallationType.txt";

        [NotNull]
        private const string InstallationTypeStorageValueData = "Viewer Edition";

        /// <summary>
        /// Assembly plus Machine scope gives one store per assembly shared by all users of the
        /// machine, so a marker written under one account is seen under every other.
        /// </summary>
        private const IsolatedStorageScope StorageScope = IsolatedStorageScope.Assembly | IsolatedStorageScope.Machine;

        public string GetInstallationTypePowerViewer() {
            using (var store = IsolatedStorageFile.GetStore(StorageScope, null, null)) {
                if (store.FileExists(InstallationTypeStorageValueName)) {
                    using (var stream = new IsolatedStorageFileStream(InstallationTypeStorageValueName, FileMode.Open, store)) {
                        using (var streamReader = new StreamReader(stream)) {
                            // Only the first line is read, without the newline WriteLine added, so
                            // it compares equal to the marker; an empty file yields null here.
                            return streamReader.ReadLine();
                        }
                    }
                }
            }
            return string.Empty;
        }

        public void SetInstallationTypePowerViewer() {
            using (var store = IsolatedStorageFile.GetStore(StorageScope, null, null)) {
                // The delete is required because FileMode.CreateNew below throws if the file
                // already exists.
                if (store.FileExists(InstallationTypeStorageValueName)) {
                    store.DeleteFile(InstallationTypeStorageValueName);
                }
                using (var stream = new IsolatedStorageFileStream(InstallationTypeStorageValueName, FileMode.CreateNew, store)) {
                    using (var streamWriter = new StreamWriter(stream)) {
                        streamWriter.WriteLine(InstallationTypeStorageValueData);
                    }
                }
            }
        }

        public bool IsInstallationTypePowerViewer() {
            using (var store = IsolatedStorageFile.GetStore(StorageScope, null, null)) {
                if (!store.FileExists(InstallationTypeStorageValueName)) {
                    Logger.InfoFormat("GARTEVO Viewer | No Storage: '{0}' found.", InstallationTypeStorageValueName);
                    return false;
                }

                // Get opens a second store handle while this one is still open; a null or empty
                // result fails the comparison and falls through to the standard-edition branch.
                var installationType = GetInstallationTypePowerViewer();
                if (String.Compare(installationType, InstallationTypeStorageValueData, StringComparison.OrdinalIgnoreCase) == 0) {
                    Logger.InfoFormat("GARTEVO Viewer | ValueName: '{0}' - ValueData: '{1}' - Installation is a GARTEVO Viewer Edition.", InstallationTypeStorageValueName, installationType);
                    return true;
                }

                Logger.InfoFormat("GARTEVO Viewer | ValueName: '{0}' - ValueData: '{1}' -  Installation is a GARTEVO Standard Edition.", InstallationTypeStorageValueName, installationType);
                return false;
            }
            
        }
    }
}
