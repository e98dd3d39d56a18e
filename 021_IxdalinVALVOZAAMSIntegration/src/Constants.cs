namespace Ixdalin.VALVOZA.AMS.Integration;

/// <summary>
/// Holds constants for this assembly.
/// </summary>
internal static class Constants
{
    /// <summary>
    /// Maximum number of users allowed by the license.
    /// </summary>
    public const int LicenseMaxNumberUsers = 20000;

    /// <summary>
    /// License feature names are looked up by these exact strings.
    /// </summary>
    public const string LicenseIsValvozaFeatureName = "ismum";

    public const string LicenseMaxPanelsFeatureName = "maxmappanels";
}
