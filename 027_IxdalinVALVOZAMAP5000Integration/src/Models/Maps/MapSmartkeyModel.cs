using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Represents the Smartkey model.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed record MapSmartkeyModel
    {
        /// <summary>
        /// Gets or sets the smartkey model id.
        /// </summary>
        public string SmartkeyModelID { get; set; } = string.Empty;
    }
}
