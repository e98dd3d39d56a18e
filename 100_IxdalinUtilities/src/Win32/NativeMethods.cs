#pragma warning disable CS0618 // FILETIME of System.Runtime.InteropServices, the type TimeUtil passes
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.Win32
{
    /// <summary>kernel32 calls.</summary>
    public static class Kernel
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int SetSystemTime(ref SYSTEMTIME systemTime);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int SystemTimeToFileTime(ref SYSTEMTIME systemTime, ref FILETIME fileTime);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int FileTimeToSystemTime(ref FILETIME fileTime, ref SYSTEMTIME systemTime);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();
    }

    /// <summary>advapi32 calls.</summary>
    public static class AdvApi
    {
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int OpenProcessToken(IntPtr processHandle, int desiredAccess, ref int tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int LookupPrivilegeValue(string systemName, string name, ref LARGE_INTEGER luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int AdjustTokenPrivileges(int tokenHandle, int disableAllPrivileges, ref TOKEN_PRIVILEGE newState, int bufferLength, int previousState, int returnLength);
    }

    /// <summary>user32 calls.</summary>
    public static class User
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowPlacement(IntPtr windowHandle, ref WINDOWPLACEMENT placement);
    }
}
