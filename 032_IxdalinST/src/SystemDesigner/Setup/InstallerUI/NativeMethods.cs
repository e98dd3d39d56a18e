/*
 * Declares the Windows functions the installer UI calls through platform invoke: shell change
 * notification, the current process handle, module and export lookup, detection of a 32-bit
 * process on 64-bit Windows, and the system default UI language.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    internal static class NativeMethods
    {
        [DllImport("Shell32.dll")]
        internal static extern int SHChangeNotify(
            int eventId,
            int flags,
            IntPtr item1,
            IntPtr item2);

        [DllImport("kernel32.dll")]
        internal static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// With BestFitMapping off, the name is marshalled as ANSI without best-fit substitution,
        /// and unmappable characters become '?' instead of throwing.
        /// </summary>
        [DllImport("kernel32.dll", BestFitMapping = false, ThrowOnUnmappableChar = false)]
        internal static extern IntPtr GetModuleHandle(string moduleName);

        [DllImport("kernel32.dll", BestFitMapping = false, ThrowOnUnmappableChar = false)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [return: MarshalAs(UnmanagedType.Bool)]
        [DllImport("kernel32.dll")]
        internal static extern bool IsWow64Process(
            [In] IntPtr hProcess,
            [Out] out bool wow64Process);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern ushort GetSystemDefaultUILanguage();
    }
}
