#pragma warning disable
namespace Ixdalin.Ace.CredentialManagement.Common
{
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Provides programmatic access to information detected by Nerdbank.GitVersioning at build time.
    /// </summary>
    [GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.5.119.9565")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal static class ThisAssembly
    {
        /// <summary>
        /// The version of assembly.
        /// </summary>
        internal const string AssemblyVersion = "1.0.0.0";

        /// <summary>
        /// The version used for the file version of any produced binaries.
        /// </summary>
        internal const string AssemblyFileVersion = "1.0.154.52488";

        /// <summary>
        /// The version used for the product version of the produced binaries.
        /// </summary>
        internal const string AssemblyInformationalVersion = "1.0.154+cd08e109ab";

        /// <summary>
        /// The title of the assembly.
        /// </summary>
        internal const string AssemblyTitle = AssemblyName;

        /// <summary>
        /// The name of the assembly.
        /// </summary>
        internal const string AssemblyName = "Ixdalin.Ace.CredentialManagement.Common";

        /// <summary>
        /// The build configuration.
        /// </summary>
        internal const string AssemblyConfiguration = @"Release";

        /// <summary>
        /// The Git commit date from which this assembly was built.
        /// </summary>
        internal static readonly DateTime GitCommitDate = new DateTime(638127393490000000, DateTimeKind.Utc);

        /// <summary>
        /// The Git commit ID (40-char SHA-1) from which this assembly was built.
        /// </summary>
        internal const string GitCommitId = @"cd08e109ab61fd0b14afc96f132ab1e3e80349b6";

        /// <summary>
        /// A value indicating whether this is a prerelease build.
        /// </summary>
        internal const bool IsPrerelease = false;

        /// <summary>
        /// A value indicating whether this is a public release build.
        /// </summary>
        internal const bool IsPublicRelease = true;

        /// <summary>
        /// The default namespace for this project.
        /// </summary>
        internal const string RootNamespace = "Ixdalin.Ace.CredentialManagement.Common";
    }
}
