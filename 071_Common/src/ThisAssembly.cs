using System;
using System.Diagnostics.CodeAnalysis;

[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The version assigned to this project.
    /// </summary>
    internal const string AssemblyInformationalVersion = "3.0.122+fecdaa68d3";
    /// <summary>
    /// The product name was defined in MSBuild or by default.
    /// </summary>
    internal const string AssemblyTitle = AssemblyName;

    /// <summary>
    /// AssemblyVersion
    /// </summary>
    internal const string AssemblyVersion = "3.0.0.0";
    /// <summary>
    /// AssemblyFileVersion
    /// </summary>
    internal const string AssemblyFileVersion = "3.0.122.65229";

    internal const string RootNamespace = "Ixdalin.Access.MobileAccessBackend.Common";
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyName = "Ixdalin.Access.MobileAccessBackend.Common";
    internal const string GitCommitId = "fecdaa68d3f769a1ea67873571dd7f49b19a1aec";
    internal static readonly DateTime GitCommitDate = new DateTime(638490542730000000L, DateTimeKind.Utc);
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
}
