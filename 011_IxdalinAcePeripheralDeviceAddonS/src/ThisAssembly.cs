using System.Diagnostics.CodeAnalysis;

#pragma warning disable

[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    internal const string AssemblyVersion = "5.2.0.0";
    internal const string AssemblyFileVersion = "5.2.23.3050";
    internal const string AssemblyInformationalVersion = "5.2.23+0bea1c6065";
    internal const string AssemblyName = "Ixdalin.Ace.PeripheralDeviceAddon.Scanner";
    internal const string AssemblyTitle = "Ixdalin.Ace.PeripheralDeviceAddon.Scanner";
    internal const string RootNamespace = "Ixdalin.Ace.PeripheralDeviceAddon.Scanner";
    internal const string AssemblyConfiguration = "Release";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal static readonly DateTime GitCommitDate = new DateTime(638511894800000000, DateTimeKind.Utc);
    internal const string GitCommitId = "0bea1c606527a1ff10ee737e79ab33e1497519d8";
}
