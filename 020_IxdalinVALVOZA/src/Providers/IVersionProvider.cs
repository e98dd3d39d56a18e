namespace Ixdalin.VALVOZA.Providers;

using Ixdalin.VALVOZA.Models.Misc;

/// <summary>
/// Defines a data provider interface for integration service.
/// </summary>
internal interface IVersionProvider
{
    /// <summary>
    /// Get the version information of the VALVOZA.
    /// </summary>
    VersionModel GetVersion();
}
