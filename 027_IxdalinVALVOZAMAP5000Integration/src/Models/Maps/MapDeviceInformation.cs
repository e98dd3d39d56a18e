using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents the device information.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapDeviceInformation
    {
        /// <summary>
        /// Gets the user model list.
        /// </summary>
        public ICollection<MapUserModelListModel> Users { get; init; } = new List<MapUserModelListModel>();

        /// <summary>
        /// Gets the access profile model list.
        /// </summary>
        public ICollection<MapAccessModel> AccessProfiles { get; init; } = new List<MapAccessModel>();

        /// <summary>
        /// Gets the smartkey profile model list.
        /// </summary>
        public ICollection<MapSmartkeyModel> SmartkeyProfiles { get; init; } = new List<MapSmartkeyModel>();

        /// <summary>
        /// Gets the multi device users.
        /// </summary>
        public ICollection<MultiUserRangeModel> MultiDeviceUserRanges { get; init; } = new List<MultiUserRangeModel>();
    }
}
