using JetBrains.Annotations;

namespace Ixdalin.Utilities
{
    #region Types

    /// <summary>
    /// Object containing information about the OEM info.
    /// </summary>
    public class OemInfo
    {
        #region Construction
        /// <summary>
        /// Values are stored as given with no checks, so callers must keep the non-null contract
        /// the properties declare.
        /// </summary>
        public OemInfo(string manufacturer, string model, string sku, bool isManufacturerIxdalin, string serialNumber) {
            Manufacturer = manufacturer;
            Model = model;
            SKU = sku;
            IsManufacturerIxdalin = isManufacturerIxdalin;
            SerialNumber = serialNumber;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the OEM manufacturer.
        /// </summary>
        [NotNull]
        public string Manufacturer { get; }

        /// <summary>
        /// Gets the OEM model.
        /// </summary>
        [NotNull]
        public string Model { get; }

        /// <summary>
        /// Gets the OEM SKU.
        /// </summary>
        [NotNull]
        public string SKU { get; }

        /// <summary>
        /// This flag is supplied by the provider and is not derived from Manufacturer here.
        /// </summary>
        public bool IsManufacturerIxdalin { get; }

        [NotNull]
        public string SerialNumber { get; }
        #endregion
    }
    #endregion
}
