using System;
using System.Management;
using JetBrains.Annotations;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Reads the OEM information through CIM (WMI): Win32_ComputerSystem and Win32_BIOS.
    /// </summary>
    public class CimOemInfoProvider : IOemInfoProvider
    {
        /// <summary>
        /// The Ixdalin Manufacturer expected value.
        /// </summary>
        [NotNull]
        private const string IxdalinManufacturerValue = "ixdalin";

        #region Implementation of IOemInfoProvider
        /// <summary>
        /// Gets the OEM information. A missing class instance or property gives an empty string.
        /// </summary>
        [NotNull]
        public OemInfo GetOemInfo()
        {
            var manufacturer = ReadProperty("Win32_ComputerSystem", "Manufacturer");
            var model = ReadProperty("Win32_ComputerSystem", "Model");
            var sku = ReadProperty("Win32_ComputerSystem", "SystemSKUNumber");
            var serialNumber = ReadProperty("Win32_BIOS", "SerialNumber");
            var isManufacturerIxdalin = manufacturer.IndexOf(IxdalinManufacturerValue, StringComparison.OrdinalIgnoreCase) != -1;
            return new OemInfo(manufacturer, model, sku, isManufacturerIxdalin, serialNumber);
        }
        #endregion

        private static string ReadProperty(string className, string propertyName)
        {
            using (var searcher = new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1}", propertyName, className)))
            using (var results = searcher.Get())
            {
                foreach (ManagementBaseObject instance in results)
                {
                    using (instance)
                    {
                        return (instance[propertyName] as string)?.Trim() ?? string.Empty;
                    }
                }
            }

            return string.Empty;
        }
    }
}
