/*
 * Decides whether the current machine matches a recommended setup. The checks are a Windows NT
 * platform, a build of at least 22000 when the major version is 10 or higher, a 64-bit operating
 * system, and a registry edition ID containing professional or enterprise. Any failed check
 * returns false.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    public static class OsVersionChecker
    {
        private const string WindowsRegistryPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
        private const string WindowsEditionRegValueName = "EditionID";

        private static readonly System.Version RecommendedNetVersion = new System.Version(4, 6);
        private static readonly HashSet<string> RecommendedWindowsEditions = new HashSet<string> { "professional", "enterprise" };

        public static bool IsRecommendedVersion()
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            {
                var version = System.Environment.OSVersion.Version;
                if (version.Major >= 10)
                {
                    if (version.Build < 22000)
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            if (!Is64BitOperatingSystem())
            {
                return false;
            }

            using (var localMachine = Registry.LocalMachine.OpenSubKey(WindowsRegistryPath))
            {
                if (localMachine == null || localMachine.GetValue(WindowsEditionRegValueName) == null)
                {
                    return false;
                }

                var editionRegValue = localMachine.GetValue(WindowsEditionRegValueName) as string;
                // The match is a case-insensitive substring test, so any edition ID containing
                // either word, such as Professional, passes.
                return RecommendedWindowsEditions.Any(edition => editionRegValue.ToLower().Contains(edition));
            }
        }

        public static bool Is64BitOperatingSystem()
        {
            var result = false;
            // A 64-bit process implies a 64-bit OS. A 32-bit process is checked for running under
            // WOW64, and the result stays false if IsWow64Process isn't exported.
            if (System.IntPtr.Size == 8)
            {
                result = true;
            }
            else
            {
                var processAddress = NativeMethods.GetModuleHandle("kernel32");
                if (processAddress != System.IntPtr.Zero && NativeMethods.GetProcAddress(processAddress, "IsWow64Process") != System.IntPtr.Zero)
                {
                    NativeMethods.IsWow64Process(NativeMethods.GetCurrentProcess(), out result);
                }
            }
            return result;
        }
    }
}
