using System;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
internal static class ThisAssembly
{
    /// <summary>
    /// The version of the assembly as you'd expect to see in a NuGet package or a GitHub tag.
    /// The format of this string depends on the `version.json` file at the root of the repo, and the height of the git commit.
    /// </summary>
    internal const string AssemblyInformationalVersion = "3.0.122+fecdaa68d3";

    /// <summary>
    /// The `AssemblyFileVersionAttribute` value for the current assembly.
    /// </summary>
    internal const string AssemblyFileVersion = "3.0.122.65229";

    /// <summary>
    /// The `AssemblyVersion` value for the current assembly.
    /// </summary>
    internal const string AssemblyVersion = "3.0.0.0";

    /// <summary>
    /// A constant as long as this current position in git history is available online, set to "false" otherwise.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// A constant set to "true" if the current commit is a prerelease git tag, set to "false" otherwise.
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// A string cinstant with the git commit id of the current position in the git history.
    /// </summary>
    internal const string GitCommitId = "fecdaa68d3f769a1ea67873571dd7f49b19a1aec";

    /// <summary>
    /// A DateTime constant containing the datetime of the git commit at the HEAD of the repo at build time.
    /// </summary>
    internal readonly static System.DateTime GitCommitDate = new System.DateTime(638490542730000000, DateTimeKind.Utc); // fecdaa68d3f769a1ea67873571dd7f49b19a1aec

    /// <summary>
    /// The assembly name taken from the csproj.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Access.MobileAccessBackend.Data";

    /// <summary>
    /// The assembly product description taken from the csproj.
    /// </summary>
    internal const string AssemblyTitle = "Ixdalin.Access.MobileAccessBackend.Data";

    /// <summary>
    /// The assembly configuration description taken from the csproj.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>
    /// The assembly root namespace taken from the csproj.
    /// </summary>
    internal const string RootNamespace = "Ixdalin.Access.MobileAccessBackend.Data";
}
