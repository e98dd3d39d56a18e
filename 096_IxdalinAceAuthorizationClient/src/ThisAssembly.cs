#pragma warning disable
using global::System;

/// <summary>
/// Provides programmatic access to the assembly in which this type is included.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
internal static class ThisAssembly
{
    /// <summary>
    /// The version of the assembly as declared in the version.json file.
    /// </summary>
    internal const string AssemblyInformationalVersion = "8.0.15+e066570fa8";

    /// <summary>
    /// The file version of the assembly as declared in the version.json file and height number.
    /// </summary>
    internal const string AssemblyFileVersion = "8.0.15.57446";

    /// <summary>
    /// The version of the assembly as declared in the version.json file and height number.
    /// </summary>
    internal const string AssemblyVersion = "8.0.15.57446";

    /// <summary>
    /// The source repository commit identifier for this build or the empty string if none could be retrieved.
    /// </summary>
    internal const string GitCommitId = "e066570fa840c70cc70a956fb38d1c1c97b61ac7";

    /// <summary>
    /// The date of the commit, if any is found, otherwise the <see cref="DateTime.MinValue"/>.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = global::System.DateTime.Parse("2024-03-07 08:46:16 +0000", global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.AssumeUniversal | global::System.Globalization.DateTimeStyles.AdjustToUniversal);

    /// <summary>
    /// Whether the identity is a pre-release version (has a prerelease prefix for the height)
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// Whether the identity is a version released for public consumption.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// The configuration by which the commit that produced this assembly was built.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// The name of the assembly as declared in msbuild.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Ace.Authorization.Client";

    /// <summary>
    /// The title of the assembly as declared in msbuild.
    /// </summary>
    internal const string AssemblyTitle = "Ixdalin.Ace.Authorization.Client";

    /// <summary>
    /// The root namespace of the project as declared in msbuild.
    /// </summary>
    internal const string RootNamespace = "Ixdalin.Ace.Authorization.Client";
}
