/*
 * A window for custom styled chrome that keeps caption commands, the native system menu and window
 * messages consistent with its state. A style manager, by default the static DefaultStyleManager,
 * styles it on construction, and command bindings let SystemCommands close, maximize, minimize and
 * restore it. IsCloseEnabled and IsMinimizeEnabled push their values into the system menu. The
 * read-only IsMaximizeEnabled and IsRestoreEnabled are recomputed whenever WindowState or
 * ResizeMode changes. Once the native handle exists, a message hook blocks moving and caption
 * double-clicks while the window cannot move.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class StyleableWindow : Window
    {
        /// <summary>
        /// Default true; each change is mirrored into the Close item of the system menu.
        /// </summary>
        public static readonly DependencyProperty IsCloseEnabledProperty = DependencyProperty.Register(
            nameof(IsCloseEnabled),
            typeof(bool),
            typeof(StyleableWindow),
            new PropertyMetadata(true, OnIsCloseEnabledChanged));

        public static readonly DependencyProperty IsMinimizeEnabledProperty = DependencyProperty.Register(
            nameof(IsMinimizeEnabled),
            typeof(bool),
            typeof(StyleableWindow),
            new PropertyMetadata(true, OnIsMinimizedEnabledChanged));

        /// <summary>
        /// The read-only key stays private so only UpdateProperties sets it, and the public getter
        /// reads through its DependencyProperty; IsRestoreEnabled below works the same with default
        /// false.
        /// </summary>
        private static readonly DependencyPropertyKey IsMaximizeEnabledProperty = DependencyProperty.RegisterReadOnly(
            nameof(IsMaximizeEnabled),
            typeof(bool),
            typeof(StyleableWindow),
            new PropertyMetadata(true));

        private static readonly DependencyPropertyKey IsRestoreEnabledProperty = DependencyProperty.RegisterReadOnly(
            nameof(IsRestoreEnabled),
            typeof(bool),
            typeof(StyleableWindow),
            new PropertyMetadata(false));

        private const string TitleTextBlockName = "titleText";

        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;
        private const int SC_RESTORE = 0xF120;

        /// <summary>
        /// Read by the parameterless constructor, so it has to be set before such windows are
        /// created for them to be styled; null leaves them unstyled.
        /// </summary>
        public static IWindowStyleManager DefaultStyleManager { get; set; }

        public StyleableWindow()
            : this(DefaultStyleManager)
        {
        }

        public StyleableWindow(IWindowStyleManager styleManager)
        {
            WindowStyleManager = styleManager;
            WindowStyleManager?.ApplyStyleTo(this);
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (sender, args) => SystemCommands.CloseWindow(this)));
            // Maximize and restore can execute only while ResizeMode allows resizing, which also
            // disables controls bound to these commands.
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, (sender, args) => SystemCommands.MaximizeWindow(this), (sender, args) => args.CanExecute = CanResize));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (sender, args) => SystemCommands.MinimizeWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, (sender, args) => SystemCommands.RestoreWindow(this), (sender, args) => args.CanExecute = CanResize));

            // The descriptors keep these handlers registered until removed, so Unloaded detaches
            // them; until either property changes, the read-only properties keep their defaults of
            // true and false.
            DependencyPropertyDescriptor.FromProperty(WindowStateProperty, typeof(StyleableWindow)).AddValueChanged(this, UpdateProperties);
            DependencyPropertyDescriptor.FromProperty(ResizeModeProperty, typeof(StyleableWindow)).AddValueChanged(this, UpdateProperties);
            Unloaded += (sender, args) =>
            {
                DependencyPropertyDescriptor.FromProperty(WindowStateProperty, typeof(StyleableWindow)).RemoveValueChanged(this, UpdateProperties);
                DependencyPropertyDescriptor.FromProperty(ResizeModeProperty, typeof(StyleableWindow)).RemoveValueChanged(this, UpdateProperties);
            };
        }

        protected IWindowStyleManager WindowStyleManager { get; }

        /// <summary>
        /// OnSourceInitialized runs once the native window handle exists, which the message hook
        /// below needs; system menu state and the icon are applied at the same point.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            InvalidateMeasure();

            // User can disable close window by setting IsCloseEnabled=False, which
            // leads to close window button is greyed out as well.
            Win32Helper.SetSystemCommandEnabled(this, Win32Helper.SystemCommand.Close,
                IsCloseEnabled);
            Win32Helper.SetSystemCommandEnabled(this, Win32Helper.SystemCommand.Minimize,
                IsMinimizeEnabled);

            var source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source?.AddHook(WndProc);

            // If Icon is null, the default window icon will displays on the title bar.
            if (Icon == null)
            {
                Win32Helper.RemoveIcon(this, true);
            }

            // Only a text block named titleText in the applied template gets ellipsis trimming;
            // without one nothing happens.
            var titleTextBlock = UiUtils.FindChild<TextBlock>(this, TitleTextBlockName);
            if (titleTextBlock != null)
            {
                titleTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            ArgumentGuard.VerifyNullObject(e, nameof(e));

            base.OnClosing(e);

            // Cancelling here stops closes that raise Closing, such as the system menu, Alt+F4 or
            // a call to Close.
            if (!IsCloseEnabled)
            {
                e.Cancel = true;
            }
        }

        public bool IsCloseEnabled
        {
            get
            {
                return (bool) GetValue(IsCloseEnabledProperty);
            }

            set
            {
                SetValue(IsCloseEnabledProperty, value);
            }
        }

        private static void OnIsCloseEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Win32Helper.SetSystemCommandEnabled((StyleableWindow) d, Win32Helper.SystemCommand.Close, (bool) e.NewValue);
        }

        public bool IsMinimizeEnabled
        {
            get
            {
                return (bool) GetValue(IsMinimizeEnabledProperty);
            }

            set
            {
                SetValue(IsMinimizeEnabledProperty, value);
            }
        }

        private static void OnIsMinimizedEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Win32Helper.SetSystemCommandEnabled((StyleableWindow) d, Win32Helper.SystemCommand.Minimize, (bool) e.NewValue);
        }

        public bool IsMaximizeEnabled
        {
            get
            {
                return (bool) GetValue(IsMaximizeEnabledProperty.DependencyProperty);
            }

            private set
            {
                SetValue(IsMaximizeEnabledProperty, value);
            }
        }

        public bool IsRestoreEnabled
        {
            get
            {
                return (bool) GetValue(IsRestoreEnabledProperty.DependencyProperty);
            }

            private set
            {
                SetValue(IsRestoreEnabledProperty, value);
            }
        }

        private bool CanResize => ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip;

        /// <summary>
        /// A maximized window can move only while restore is possible; with ResizeMode NoResize and
        /// WindowState Maximized, IsRestoreEnabled is false, so CanMove is false.
        /// </summary>
        private bool CanMove => IsRestoreEnabled || WindowState != WindowState.Maximized;

        /// <summary>
        /// Recomputes the derived flags and reapplies Move, Close and Minimize to the system menu;
        /// Restore stays enabled when minimized even without resizing.
        /// </summary>
        private void UpdateProperties(object sender, EventArgs e)
        {
            IsMaximizeEnabled = (WindowState != WindowState.Maximized) && CanResize;
            IsRestoreEnabled = ((WindowState == WindowState.Maximized) && CanResize) || (WindowState == WindowState.Minimized);
            Win32Helper.SetSystemCommandEnabled(this, Win32Helper.SystemCommand.Move, CanMove);
            Win32Helper.SetSystemCommandEnabled(this, Win32Helper.SystemCommand.Close, IsCloseEnabled);
            Win32Helper.SetSystemCommandEnabled(this, Win32Helper.SystemCommand.Minimize, IsMinimizeEnabled);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // A double-click on the non-client area normally toggles maximize and restore;
                // marking it handled stops that while the window cannot move.
                case WM_NCLBUTTONDBLCLK:
                {
                    if (!CanMove)
                    {
                        handled = true;
                    }

                    break;
                }
                  
                case WM_SYSCOMMAND:
                    {
                        // Windows uses the low four bits of the system command value internally,
                        // so they are masked off before comparing.
                        var command = wParam.ToInt32() & 0xFFF0;
                        if ((command == SC_MOVE || command == SC_RESTORE) && !CanMove)
                        {
                            handled = true;
                        }
                        break;
                    }
            }

            // Zero is returned in every case; setting handled to true is what stops further
            // processing of the message.
            return IntPtr.Zero;
        }
    }
}
