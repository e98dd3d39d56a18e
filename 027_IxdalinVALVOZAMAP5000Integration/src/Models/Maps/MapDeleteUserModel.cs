using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents the delete user model.
    /// </summary>
    [ExcludeFromCodeCoverage]

    public sealed record MapDeleteUserModel
    {
        /// <summary>
        /// Gets or sets the user Id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the user model syncId. 
        /// </summary>
        public long UserModelSyncID { get; set; }
    }
}
