#pragma warning disable
using System;

/// <summary>Provides information about the current build.</summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
internal static class ThisAssembly
{
	/// <summary>
	/// The build configuration.
	/// </summary>
	internal const string AssemblyConfiguration = "Release";

	/// <summary>
	/// The assembly file version.
	/// </summary>
	internal const string AssemblyFileVersion = "1.5.9.45926";

	/// <summary>
	/// The assembly informational version.
	/// </summary>
	internal const string AssemblyInformationalVersion = "1.5.9+b3662ae8b9";

	/// <summary>
	/// The assembly name.
	/// </summary>
	internal const string AssemblyName = "Ixdalin.VALVOZA.MAP5000.Integration";

	/// <summary>
	/// The assembly title.
	/// </summary>
	internal const string AssemblyTitle = "Ixdalin.VALVOZA.MAP5000.Integration";

	/// <summary>
	/// The assembly version.
	/// </summary>
	internal const string AssemblyVersion = "1.5.0.0";

	/// <summary>
	/// The git commit date for this build.
	/// </summary>
	internal static readonly DateTime GitCommitDate = new DateTime(638520498050000000L, DateTimeKind.Utc);

	/// <summary>Gets the Git source ID of the build.</summary>
	internal const string GitCommitId = "b3662ae8b9a0f2a3bb52628ea3b8052a16c2c2eb";

	/// <summary>Gets a value indicating whether this build is a prerelease.</summary>
	internal const bool IsPrerelease = false;

	/// <summary>
	/// A value indicating whether this build is a public release build, which is a build of a tag that follows the required pattern.
	/// </summary>
	internal const bool IsPublicRelease = false;

	/// <summary>
	/// The root namespace of this project.
	/// </summary>
	internal const string RootNamespace = "Ixdalin.VALVOZA.MAP5000.Integration";
}
