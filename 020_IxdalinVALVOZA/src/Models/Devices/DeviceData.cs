using Ixdalin.VALVOZA.Models.Maps;

namespace Ixdalin.VALVOZA.Models.Devices
{
    /// <summary>
    /// Pairs the range and the user list for one device. Both are required, so neither property is
    /// ever null after construction.
    /// </summary>
    internal sealed record DeviceData
    {
        /// <summary>
        /// Gets the value indication the range on the device.
        /// It must reflect the values in the database.
        /// </summary>
        public MapMultiDeviceUserRange RangeData { get; }

        /// <summary>
        /// Gets the data indicating what needs to be synced to the device.
        /// </summary>
        public MapUserModelList UserData { get; }

        public DeviceData(MapMultiDeviceUserRange rangeData, MapUserModelList userData)
        {
            RangeData = rangeData ?? throw new ArgumentNullException(nameof(rangeData));
            UserData = userData ?? throw new ArgumentNullException(nameof(userData));
        }
    }
}
