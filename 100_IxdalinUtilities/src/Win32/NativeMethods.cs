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

    /// <summary>advapi32 calls. Handles and pointers are pointer-sized natively; the int forms used by the callers
    /// are widened here (process and token handles fit in 32 bits).</summary>
    public static class AdvApi
    {
        public static int OpenProcessToken(IntPtr processHandle, int desiredAccess, ref int tokenHandle)
        {
            var result = NativeOpenProcessToken(processHandle, desiredAccess, out IntPtr handle);
            tokenHandle = handle.ToInt32();
            return result;
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int LookupPrivilegeValue(string systemName, string name, ref LARGE_INTEGER luid);

        public static int AdjustTokenPrivileges(int tokenHandle, int disableAllPrivileges, ref TOKEN_PRIVILEGE newState, int bufferLength, int previousState, int returnLength)
        {
            return NativeAdjustTokenPrivileges(new IntPtr(tokenHandle), disableAllPrivileges, ref newState, bufferLength, new IntPtr(previousState), new IntPtr(returnLength));
        }

        [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", SetLastError = true)]
        private static extern int NativeOpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", EntryPoint = "AdjustTokenPrivileges", SetLastError = true)]
        private static extern int NativeAdjustTokenPrivileges(IntPtr tokenHandle, int disableAllPrivileges, ref TOKEN_PRIVILEGE newState, int bufferLength, IntPtr previousState, IntPtr returnLength);
    }

    /// <summary>user32 calls.</summary>
    public static class User
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowPlacement(IntPtr windowHandle, ref WINDOWPLACEMENT placement);
    }
}
