using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents a cached user list model list of the specific device.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapUserModelList
    {
        /// <summary>
        /// Gets or sets the UserModelSyncID.
        /// </summary>
        public long UserModelSyncID { get; set; }

        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        public Dictionary<string, MapUserModelListModel> Users { get; set; }
    }
}
