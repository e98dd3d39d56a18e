using System;
using System.Management;
using JetBrains.Annotations;
using Microsoft.Win32;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Reads the Windows OEMInformation key under HKEY_LOCAL_MACHINE.
    /// </summary>
    public class RegistryOemInfoProvider : IOemInfoProvider
    {
        #region Fields

        /// <summary>
        /// The System Product Name Registry Key path
        /// </summary>
        [NotNull]
        private const string SystemProductNameRegistry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\OEMInformation";
        
        /// <summary>
        /// The System Product Name Registry Key
        /// </summary>
        [NotNull]
        private const string SystemProductNameRegistryKey = "Model";

        /// <summary>
        /// The Manufacturer Registry Key
        /// </summary>
        [NotNull]
        private const string ManufacturerRegistryKey = "Manufacturer";

        /// <summary>
        /// The Ixdalin Manufacturer expected registry value.
        /// </summary>
        [NotNull]
        private const string IxdalinManufacturerRegistryValue = "ixdalin";

        /// <summary>
        /// The Registry value selector used to abstract away the details of how a value can be read from the registry.
        /// </summary>
        private readonly Func<string, string> registryValueSelector;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistryOemInfoProvider"/> class.
        /// </summary>
        public RegistryOemInfoProvider() : this((key) =>
        {
            // The key is opened per lookup. A missing key, a missing value or a non-string value
            // all give an empty string, never null. In a 32-bit process on 64-bit Windows this
            // read goes through the WOW6432Node view.
            using (RegistryKey oemInformationKey = Registry.LocalMachine.OpenSubKey(SystemProductNameRegistry))
            {
                return oemInformationKey?.GetValue(key, string.Empty) as string ?? string.Empty;
            }
        }) { }
        /// <summary>
        /// Allows a different value source to be supplied. It must not return null for the
        /// manufacturer, because GetOemInfo calls IndexOf on it.
        /// </summary>
        internal RegistryOemInfoProvider(Func<string, string> registryValueSelector)
        {
            this.registryValueSelector = registryValueSelector ?? throw new ArgumentNullException(nameof(registryValueSelector));
        }

        #region Implementation of IOemInfoProvider
        /// <summary>
        /// Gets the OEM information.
        /// </summary>
        /// <returns>The OEM information read from the registry.</returns>
        [NotNull]
        public OemInfo GetOemInfo()
        {
            var manufacturer = this.registryValueSelector(ManufacturerRegistryKey);
            var model = this.registryValueSelector(SystemProductNameRegistryKey);
            // This is a case-insensitive substring match, so any manufacturer text containing the
            // constant counts.
            var isManufacturerIxdalin = manufacturer.IndexOf(IxdalinManufacturerRegistryValue, StringComparison.OrdinalIgnoreCase) != -1;
            // This provider always reports an empty SKU and an empty serial number.
            return new OemInfo(manufacturer, model, string.Empty, isManufacturerIxdalin, string.Empty);
        }
        #endregion

    }
}
