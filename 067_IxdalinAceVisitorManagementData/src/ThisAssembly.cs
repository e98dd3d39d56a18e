using global::System;
using global::System.CodeDom.Compiler;
using global::System.Diagnostics.CodeAnalysis;
/// <summary>Constants describing this assembly and its build.</summary>
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
static class ThisAssembly
{
    /// <summary>Gets the build configuration such as "Debug" or "Release" under which this assembly was built.</summary>
    internal const string AssemblyConfiguration = "Release";
    /// <summary>Gets the version number assigned by Git and Nerdbank.GitVersioning to this assembly.</summary>
    internal const string AssemblyFileVersion = "6.0.346.2905";
    /// <summary>Gets the informational version, including the abbreviated Git commit ID.</summary>
    internal const string AssemblyInformationalVersion = "6.0.346+0b59cbd640";
    /// <summary>Gets the formal name of the assembly, suitable for use by the runtime and in strong names.</summary>
    internal const string AssemblyName = "Ixdalin.Ace.VisitorManagement.Data";
    /// <summary>Gets a human-readable title of the assembly.</summary>
    internal const string AssemblyTitle = "Ixdalin.Ace.VisitorManagement.Data";
    /// <summary>Gets Official assembly version. Normalized to <c>N.0.0.0</c> for its major version.</summary>
    internal const string AssemblyVersion = "6.0.0.0";
    /// <summary>Gets the Git commit ID for the commit that was built.</summary>
    internal const string GitCommitId = "0b59cbd640e013cdf71b2f258d61f447b2b1d98a";
    /// <summary>Gets the date and time of the commit that was built.</summary>
    internal static readonly DateTime GitCommitDate = new DateTime(638518842470000000, DateTimeKind.Utc);
    /// <summary>Gets a value indicating whether this is a prerelease version.</summary>
    internal const bool IsPrerelease = false;
    /// <summary>Gets a value indicating whether this is a public release.</summary>
    internal const bool IsPublicRelease = false;
    /// <summary>Gets the root namespace of the project and the assembly.</summary>
    internal const string RootNamespace = "Ixdalin.Ace.VisitorManagement.Data";
}
