using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents a multi device user range.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapMultiDeviceUserRange
    {
        /// <summary>
        /// Gets or sets the MultiDeviceUserRangeSyncID.
        /// </summary>
        public long MultiDeviceUserRangeSyncID { get; set; }

        /// <summary>
        /// Gets or sets the user ids per single device.
        /// </summary>
        public Dictionary<uint, uint?> UserIds { get; set; } = new Dictionary<uint, uint?>();
    }
}
