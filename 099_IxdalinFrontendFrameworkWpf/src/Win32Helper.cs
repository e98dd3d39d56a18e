using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Ixdalin.Frontend.Framework.Wpf
{
    /// <summary>
    /// Win32 calls on a WPF window's handle: the system menu's commands and the title bar icon.
    /// A window without a handle yet is left alone.
    /// </summary>
    public static class Win32Helper
    {
        /// <summary>
        /// System menu command ids (SC_*).
        /// </summary>
        public enum SystemCommand
        {
            Move = 0xF010,
            Minimize = 0xF020,
            Close = 0xF060
        }

        private const uint MF_BYCOMMAND = 0x0000;
        private const uint MF_ENABLED = 0x0000;
        private const uint MF_GRAYED = 0x0001;
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_FRAMECHANGED = 0x0020;

        /// <summary>
        /// Enables or greys out a command of the window's system menu (and so its caption button).
        /// </summary>
        public static void SetSystemCommandEnabled(Window window, SystemCommand command, bool enabled)
        {
            var handle = GetHandle(window);
            if (handle == IntPtr.Zero)
            {
                return;
            }

            var systemMenu = GetSystemMenu(handle, false);
            if (systemMenu != IntPtr.Zero)
            {
                EnableMenuItem(systemMenu, (uint)command, MF_BYCOMMAND | (enabled ? MF_ENABLED : MF_GRAYED));
            }
        }

        /// <summary>
        /// Removes the icon from the title bar; with <paramref name="refreshFrame"/> the frame is
        /// redrawn at once.
        /// </summary>
        public static void RemoveIcon(Window window, bool refreshFrame)
        {
            var handle = GetHandle(window);
            if (handle == IntPtr.Zero)
            {
                return;
            }

            SetWindowLong(handle, GWL_EXSTYLE, GetWindowLong(handle, GWL_EXSTYLE) | WS_EX_DLGMODALFRAME);
            SendMessage(handle, WM_SETICON, new IntPtr(ICON_SMALL), IntPtr.Zero);
            SendMessage(handle, WM_SETICON, new IntPtr(ICON_BIG), IntPtr.Zero);
            if (refreshFrame)
            {
                SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
            }
        }

        private static IntPtr GetHandle(Window window)
        {
            return window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr windowHandle, bool revert);

        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr menuHandle, uint itemId, uint enable);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr windowHandle, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr windowHandle, int index, int newLong);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr windowHandle, int message, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr windowHandle, IntPtr insertAfter, int x, int y, int width, int height, uint flags);
    }
}
