using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents the synchronization model list.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapSynchronizationIDsModel
    {
        /// <summary>
        /// Gets the user model sync id.
        /// </summary>
        public long UserModelSyncID { get; init; }

        /// <summary>
        /// Gets the day model sync id.
        /// </summary>
        public long DayModelSyncID { get; init; }

        /// <summary>
        /// Gets the time model sync id.
        /// </summary>
        public long TimeModelSyncID { get; init; }

        /// <summary>
        /// Gets the special day model sync id.
        /// </summary>
        public long SpecialDayModelSyncID { get; init; }

        /// <summary>
        /// Gets the area and time model sync id.
        /// </summary>
        public long AreaAndTimeModelSyncID { get; init; }

        /// <summary>
        /// Gets the smartkey model sync id.
        /// </summary>
        public long SmartkeyModelSyncID { get; init; }

        /// <summary>
        /// Gets the access model sync id.
        /// </summary>
        public long AccessModelSyncID { get; init; }

        /// <summary>
        /// Gets the permission model sync id.
        /// </summary>
        public long PermissionModelSyncID { get; init; }

        /// <summary>
        /// Gets the mumu user group sync id.
        /// </summary>
        public long MumusergroupSyncID { get; init; }
    }
}
