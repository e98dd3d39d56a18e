#pragma warning disable
/// <summary>
/// Build-time constants for this assembly; every value here is fixed text or a fixed number, so
/// nothing is looked up at run time.
/// </summary>
internal static class ThisAssembly {
    /// <summary>Gets the version of the code from git minus any version height.</summary>
    internal const string AssemblyFileVersion = "5.2.23.3050";
    /// <summary>Gets the full version of the code from git.</summary>
    internal const string AssemblyInformationalVersion = "5.2.23+0bea1c6065";
    /// <summary>
    /// Assembly name, title and root namespace all hold the same string, so a rename means changing
    /// each of them.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Ace.PeripheralDeviceAddon.Card";
    internal const string AssemblyTitle = "Ixdalin.Ace.PeripheralDeviceAddon.Card";
    /// <summary>
    /// The assembly version keeps only major and minor, which means builds that differ in patch
    /// level still share this binding version.
    /// </summary>
    internal const string AssemblyVersion = "5.2.0.0";
    /// <summary>Gets the configuration ("Debug" or "Release") for the build.</summary>
    internal const string AssemblyConfiguration = "Release";
    /// <summary>Gets the hex portion of the commit ID of the source code from which this assembly was built.</summary>
    internal const string GitCommitId = "0bea1c606527a1ff10ee737e79ab33e1497519d8";
    /// <summary>Gets the date and time (UTC) that the commit of the source used to build this assembly.</summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638511894800000000, System.DateTimeKind.Utc);
    /// <summary>Gets a value indicating whether this build was from a Release configuration.</summary>
    internal const bool IsPublicRelease = true;
    /// <summary>Gets a value indicating whether this build was a "prerelease" build, which means it should NOT be published to a server where end users can receive it in the standard upgrade flow.</summary>
    internal const bool IsPrerelease = false;
    internal const string RootNamespace = "Ixdalin.Ace.PeripheralDeviceAddon.Card";
}
