using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents a cached SmartkeyModel model list.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapSmartkeyModelList
    {
        /// <summary>
        /// Gets or sets the SmartkeyModelSyncID.
        /// </summary>
        public long SmartkeyModelSyncID { get; set; }

        /// <summary>
        /// Gets or sets the SmartkeyModel models.
        /// </summary>
        public ICollection<MapSmartkeyModel> List { get; set; } = new List<MapSmartkeyModel>();
    }
}
