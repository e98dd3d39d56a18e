#pragma warning disable
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

/// <summary>Provides information from the Git repository at the time of compilation.</summary>
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>The configuration of the build under which this binary was produced.</summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>Gets the commit ID for the HEAD commit when the binary was built.</summary>
    /// <remarks>If the working tree is dirty when the build occurs, the ID will be suffixed with an asterisk.</remarks>
    internal const string GitCommitId = "0b59cbd640e013cdf71b2f258d61f447b2b1d98a";

    /// <summary>Gets the date of the Git commit that was used to build this assembly.</summary>
    /// <remarks>If the working tree is dirty when the build occurs, an arbitrary future date is indicated.</remarks>
    internal static readonly DateTime GitCommitDate = new DateTime(638518842470000000L, DateTimeKind.Utc);

    /// <summary>The Assembly product version.</summary>
    internal const string AssemblyInformationalVersion = "6.0.346+0b59cbd640";

    /// <summary>The Assembly file (specifically Win32) version.</summary>
    internal const string AssemblyFileVersion = "6.0.346.2905";

    /// <summary>The original base version number prior to build-time expansion of <c>$(Revision)</c>, or <c>null</c> if no substitution was applied.</summary>
    internal const string AssemblyVersion = "6.0.0.0";

    /// <summary>Gets a value indicating whether the build included uncommitted changes.</summary>
    /// <remarks>Builds with uncommitted changes should not be deployed.</remarks>
    internal const bool IsPrerelease = false;

    /// <summary>Gets a value indicating whether the build was produced by building a commit in the public repository.</summary>
    internal const bool IsPublicRelease = false;

    /// <summary>The value of the <c>RootNamespace</c> MSBuild property.</summary>
    internal const string RootNamespace = "Ixdalin.Ace.VisitorManagement.BusinessLibrary";

    /// <summary>
    /// The assembly name (which is distinct from its file name and from its assembly identity).
    /// Typically you will want to use <see cref="Assembly.GetName().Name"/> instead of this constant
    /// due to the way strong naming can mutate the assembly identity.
    /// </summary>
    internal const string AssemblyName = "Ixdalin.Ace.VisitorManagement.BusinessLibrary";

    /// <summary>The value of the MSBuild <c>$(AssemblyTitle)</c> property.</summary>
    internal const string AssemblyTitle = "Ixdalin.Ace.VisitorManagement.BusinessLibrary";
}
#pragma warning restore
