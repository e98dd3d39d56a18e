using System.Runtime.InteropServices;

namespace Ixdalin.Win32
{
    /// <summary>Win32 SYSTEMTIME.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public short wYear;
        public short wMonth;
        public short wDayOfWeek;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        public short wMilliseconds;
    }

    /// <summary>Low and high half of a <see cref="ULARGE_INTEGER"/>.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ULARGE_INTEGER_PARTS
    {
        public int LowPart;
        public int HighPart;
    }

    /// <summary>Win32 ULARGE_INTEGER: a 64-bit value seen whole or as two halves.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct ULARGE_INTEGER
    {
        [FieldOffset(0)]
        public long QuadPart;

        [FieldOffset(0)]
        public ULARGE_INTEGER_PARTS hl;
    }

    /// <summary>Win32 LARGE_INTEGER as two halves (the form LookupPrivilegeValue fills).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LARGE_INTEGER
    {
        public int lowpart;
        public int highpart;
    }

    /// <summary>Win32 LUID.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LUID
    {
        public int LowPart;
        public int HighPart;
    }

    /// <summary>Win32 LUID_AND_ATTRIBUTES.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LUID_AND_ATTRIBUTES
    {
        public LUID pLuid;
        public int Attributes;
    }

    /// <summary>Win32 TOKEN_PRIVILEGES with one privilege.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TOKEN_PRIVILEGE
    {
        public int PrivilegeCount;
        public LUID_AND_ATTRIBUTES Privilege;
    }

    /// <summary>Win32 POINT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;
    }

    /// <summary>Win32 RECT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>Show state of a window (SW_* values).</summary>
    public enum NativeWindowShowCommands
    {
        Hide = 0,
        Normal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
    }

    /// <summary>Win32 WINDOWPLACEMENT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int Length;
        public int flags;
        public NativeWindowShowCommands showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
