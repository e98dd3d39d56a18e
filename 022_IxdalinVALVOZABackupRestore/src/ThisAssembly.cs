#pragma warning disable
/// <summary>
/// Provides information about the version of the assembly containing this type.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
#if !VISIBLE
internal
#else
public
#endif
static class ThisAssembly
{
    /// <summary>The version specified in the source code.</summary>
    internal const string AssemblyVersion = "1.5.0.0";
    /// <summary>The version used by the build system.</summary>
    internal const string AssemblyFileVersion = "1.5.9.45926";
    /// <summary>The informational version specified in the source code.</summary>
    internal const string AssemblyInformationalVersion = "1.5.9+b3662ae8b9";
    /// <summary>The name of this assembly.</summary>
    internal const string AssemblyName = "Ixdalin.VALVOZA.BackupRestore";
    /// <summary>The name of this assembly, typically the namespace into which all of this project's files are placed.</summary>
    internal const string RootNamespace = "Ixdalin.VALVOZA.BackupRestore";
    /// <summary>The configuration this build.</summary>
    internal const string AssemblyConfiguration = "Release";
    /// <summary>The title embedded in this assembly.</summary>
    internal const string AssemblyTitle = AssemblyName;
    /// <summary>The 'git rev-parse HEAD' for this build.</summary>
    internal const string GitCommitId = "b3662ae8b9a0f2a3bb52628ea3b8052a16c2c2eb";
    /// <summary>The UTC date of the 'git rev-parse HEAD' for this build.</summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(638520498050000000L, global::System.DateTimeKind.Utc);

    /// <summary>Gets a value indicating whether this build was performed on a public, official build server (vs. a private dev box).</summary>
    internal const bool IsPublicRelease = false;
    /// <summary>Gets a value indicating whether this build is a prerelease.</summary>
    internal const bool IsPrerelease = false;
}
#pragma warning restore
