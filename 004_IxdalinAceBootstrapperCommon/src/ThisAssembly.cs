using System;
using System.Diagnostics.CodeAnalysis;

[assembly: System.Reflection.AssemblyCompanyAttribute("Ixdalin.Ace.Bootstrapper.Common")]
[assembly: System.Reflection.AssemblyConfigurationAttribute("Release")]
[assembly: System.Reflection.AssemblyFileVersionAttribute("5.2.23.3050")]
[assembly: System.Reflection.AssemblyInformationalVersionAttribute("5.2.23+0bea1c6065")]
[assembly: System.Reflection.AssemblyProductAttribute("Ixdalin.Ace.Bootstrapper.Common")]
[assembly: System.Reflection.AssemblyTitleAttribute("Ixdalin.Ace.Bootstrapper.Common")]
[assembly: System.Reflection.AssemblyVersionAttribute("5.2.0.0")]
[assembly: System.Runtime.Versioning.TargetFrameworkAttribute(".NETFramework,Version=v4.8", FrameworkDisplayName=".NET Framework 4.8")]

[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
static class ThisAssembly
{
    /// <summary>
    /// Colon-separated values from the 'Configuration' property.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// Assembly-specific compile-time constant derived from the 'BuildNumber' property.
    /// </summary>
    internal const string AssemblyFileVersion = "5.2.23.3050";

    /// <summary>
    /// Assembly-specific compile-time constant derived from the 'InformationalVersion' property.
    /// </summary>
    internal const string AssemblyInformationalVersion = "5.2.23+0bea1c6065";

    /// <summary>
    /// The name of the assembly.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Ace.Bootstrapper.Common";

    /// <summary>
    /// The title of the assembly.
    /// </summary>
    internal const string AssemblyTitle = "Ixdalin.Ace.Bootstrapper.Common";

    /// <summary>
    /// Assembly-specific compile-time constant derived from the 'Version' property.
    /// </summary>
    internal const string AssemblyVersion = "5.2.0.0";

    /// <summary>
    /// The git commit id the assembly was built from.
    /// </summary>
    internal const string GitCommitId = "0bea1c606527a1ff10ee737e79ab33e1497519d8";

    /// <summary>
    /// The date of the last git commit to the project directory.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(2024, 5, 13, 9, 31, 20, 0, global::System.DateTimeKind.Utc);

    /// <summary>
    /// Whether the assembly was built as a public release.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// Whether the version is a prerelease version.
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// The root namespace of the project.
    /// </summary>
    internal const string RootNamespace = "Ixdalin.Ace.Bootstrapper.Common";
}
