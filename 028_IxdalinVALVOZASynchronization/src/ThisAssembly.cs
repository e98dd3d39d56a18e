using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyFileVersion = "1.5.9.45926";
    internal const string AssemblyInformationalVersion = "1.5.9+b3662ae8b9";
    internal const string AssemblyName = "Ixdalin.VALVOZA.Synchronization";
    internal const string AssemblyTitle = "Ixdalin.VALVOZA.Synchronization";
    internal const string AssemblyVersion = "1.5.0.0";
    internal const string GitCommitId = "b3662ae8b9a0f2a3bb52628ea3b8052a16c2c2eb";
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638520498050000000L, System.DateTimeKind.Utc);
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = false;
    internal const string RootNamespace = "Ixdalin.VALVOZA.Synchronization";
}
