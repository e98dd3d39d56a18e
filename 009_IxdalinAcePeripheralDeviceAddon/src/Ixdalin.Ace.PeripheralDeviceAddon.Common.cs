#pragma warning disable
#pragma warning disable
#nullable enable

[System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
internal static partial class ThisAssembly
{
    /// <summary>
    /// Gets the version of the assembly in the form "{Major}.{Minor}.{Build}".
    /// </summary>
    internal const string SimpleVersion = "5.2";

    /// <summary>
    /// Gets the commit ID from which the underlying assembly was built.
    /// </summary>
    internal const string GitCommitId = "0bea1c606527a1ff10ee737e79ab33e1497519d8";

    /// <summary>
    /// Gets the commit date from which the underlying assembly was built.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638511894800000000L, global::System.DateTimeKind.Utc);

    /// <summary>
    /// Gets the file version of the assembly.
    /// </summary>
    internal const string AssemblyFileVersion = "5.2.23.3050";

    /// <summary>
    /// Gets the informational version of the assembly.
    /// </summary>
    internal const string AssemblyInformationalVersion = "5.2.23+0bea1c6065";

    /// <summary>
    /// Gets the title of the assembly.
    /// </summary>
    internal const string AssemblyTitle = "Ixdalin.Ace.PeripheralDeviceAddon.Common";

    /// <summary>
    /// Gets the name of the assembly.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Ace.PeripheralDeviceAddon.Common";

    /// <summary>
    /// Gets the configuration of the assembly.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// Gets the version of the assembly.
    /// </summary>
    internal const string AssemblyVersion = "5.2.0.0";

    /// <summary>
    /// Gets a value indicating whether this is a prerelease build.
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// Gets a value indicating whether this is a public release build.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// Gets the root namespace of this project.
    /// </summary>
    internal const string RootNamespace = "Ixdalin.Ace.PeripheralDeviceAddon.Common";
}
