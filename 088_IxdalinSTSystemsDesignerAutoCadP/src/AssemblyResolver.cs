/*
 * Lets the process load assemblies whose names start with the SSD prefix from the Bin folder of an
 * install path read from the current user's registry, and reports whether that install exists and
 * is new enough. SetupResolver hooks AppDomain.AssemblyResolve, which the runtime raises only
 * after its normal probing fails, so it must run before any such assembly is first needed.
 * IsSsdInstalled, IsSsdVersionCompatible and the handler each read the path again through
 * GetInstallPath on every call, so a registry change is seen on the next call.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Microsoft.Win32;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting
{
    /// <summary>
    ///     Helper class allowing to dynamically resolve the main SSD .net API
    ///     Assemblies will be loaded from the "Bin" folder of the SSD installation path stored in the registry.
    /// </summary>
    [SuppressMessage("NDepend", "ND1602:MethodsRefactoredShouldBeTested", Justification = "To unit test this code, we must refactor it. " +
                                                                                           "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350",
        Scope = "Deep")]
    [SuppressMessage("NDepend", "ND1609:MethodsShouldHaveALowCRAPScore", Justification = "Class needs refactoring. " +
                                                                                          "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350",
        Scope = "Deep")]
    [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Class needs refactoring. " +
                                                                              "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350",
        Scope = "Deep")]
    public static class AssemblyResolver
    {
        /// <summary>
        /// Each call adds the handler once more, so calling this twice makes the handler run twice
        /// for every failed load.
        /// </summary>
        public static void SetupResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
        }

        /// <summary>
        /// Returns true whenever the registry value exists as a string, even an empty one, because
        /// the folder name is always appended, giving at least "Safety Systems Designer"; the
        /// folder is not checked on disk.
        /// </summary>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor it. " +
                                                                                        "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        public static bool IsSsdInstalled()
            => !string.IsNullOrEmpty(GetInstallPath());

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor it. " +
                                                                                        "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        public static bool IsSsdVersionCompatible()
        {
            // With an install path the result is "<install>\Safety Systems Designer\Bin\<exe>";
            // with an empty one it becomes the relative "Bin\<exe>", resolved against the current
            // directory.
            var binPath = Path.Combine(GetInstallPath(), BinFolder, SsdExeFilename);
            var versionInfo = FileVersionInfo.GetVersionInfo(binPath); 
            // The file version must parse as a plain dotted version: "2.5.2207.0" is accepted
            // because a set revision ranks above the undefined one in 2.5.2207, "2.5.2206.9" is
            // rejected, and a null or non-numeric value throws.
            return new Version(versionInfo.FileVersion) >= SsdCompatibleVersion;
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor it. " +
                                                                                        "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        static string GetInstallPath()
            => GetInstallPathFromRegistry();
        
        [SuppressMessage("NDepend", "ND1602:MethodsRefactoredShouldBeTested",
            Justification = "To unit test this code, we must refactor it. " +
                            "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        static Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // Satellite resource requests such as "Ixdalin.ST.SystemsDesigner.Core.resources,
            // Culture=de" and any name outside the prefix return null, so the load fails as it
            // would without this handler.
            if (args.Name.Contains(ResourcesExtension) || !args.Name.StartsWith(AssemblyPrefix))
            {
                return null;
            }

            // Matches on the full display name, version and key token included, so a loaded copy
            // with another version is not reused and the code falls through to LoadFrom.
            Assembly alreadyLoadedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == args.Name);
            if (alreadyLoadedAssembly != null)
            {
                return alreadyLoadedAssembly;
            }

            // Takes the simple name before the first comma, e.g.
            // "Ixdalin.ST.SystemsDesigner.Core, Version=..." becomes
            // "Ixdalin.ST.SystemsDesigner.Core.dll".
            string assemblyFileName = args.Name.Split(',')[0] + DllExtension.ToLower();
            try
            {
                // Any load failure, such as a missing file or a bad image, is wrapped with the
                // original as the inner exception and surfaces to the code that triggered the
                // resolve.
                return Assembly.LoadFrom(Path.Combine(GetInstallPath(), BinFolder, assemblyFileName));
            }
            catch (Exception ex)
            {
                throw new APINotFoundException(nameof(ResolveEventHandler), ex);
            }
        }
        
        [SuppressMessage("NDepend", "ND1701:PotentiallyDeadMethods", Justification = "Called when running on Release")]
        static string GetInstallPathFromRegistry()
        {
            string result = string.Empty;
            // Opens the key read-only under HKEY_CURRENT_USER and disposes it when the method
            // returns; a missing key leaves the result empty.
            using var key = Registry.CurrentUser.OpenSubKey(SafetyDesignerInstallRegistryKey);
            if (key != null)
            {
                // A value stored as a non-string type, such as a DWORD, fails the pattern and also
                // leaves the result empty.
                if (key.GetValue(SafetyDesignerInstallKey) is string sdInstallKey)
                {
                    // For example, an InstallPath of "D:\Apps\Ixdalin" yields
                    // "D:\Apps\Ixdalin\Safety Systems Designer".
                    result = Path.Combine(sdInstallKey, SafetyDesignerInstallFolder);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads only the user-scope variable, so process or machine values are not seen; the
        /// result is null when it is unset.
        /// </summary>
        static string GetInstallFromEnvironmentVariable()
            => Environment.GetEnvironmentVariable(SafetyDesignerEnvironmentVariable, EnvironmentVariableTarget.User);

        static readonly string SafetyDesignerEnvironmentVariable = "SSD_InstallPath";
        static readonly string SafetyDesignerInstallRegistryKey = @"Software\Ixdalin\SystemsDesigner";
        static readonly string SafetyDesignerInstallKey = "InstallPath";
        static readonly string SafetyDesignerInstallFolder = "Safety Systems Designer";
        static readonly string ResourcesExtension = ".resources";
        static readonly string AssemblyPrefix = "Ixdalin.ST.SystemsDesigner";
        static readonly string DllExtension = ".dll";
        static readonly string BinFolder = "Bin";
        static readonly string SsdExeFilename = "Ixdalin.ST.SystemsDesigner.Runtime.Designer.exe";
        /// <summary>
        /// Three-part value, so its revision is undefined and any four-part file version equal in
        /// its first three parts compares as greater.
        /// </summary>
        public static readonly Version SsdCompatibleVersion = new Version(2, 5, 2207);
    }
}
