/*
 * Optional window settings, declared in XAML and copied onto a window by ApplyTo. A null property
 * leaves the window's current value untouched. ViewServiceSupport applies them when the view
 * loads, after WindowViewSession's constructor has set its defaults. So, for example, ResizeMode =
 * CanResize here overrides that session's NoResize.
 */
using System.Windows;
using System.Windows.Media;
using Ixdalin.Infrastructure.ArgumentGuard;
using Window = System.Windows.Window;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public class WindowProperties
    {
        /// <summary>
        /// Title and Icon are references, so null alone marks them as unset; an empty Title is
        /// still applied.
        /// </summary>
        public string Title { get; set; }
        public ImageSource Icon { get; set; }
        public WindowStyle? WindowStyle { get; set; }
        public bool? ShowInTaskbar { get; set; }
        public WindowStartupLocation? WindowStartupLocation { get; set; }
        public bool? Topmost { get; set; }
        public SizeToContent? SizeToContent { get; set; }
        public ResizeMode? ResizeMode { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? MinWidth { get; set; }
        public double? MinHeight { get; set; }
        public Thickness? Padding { get; set; }

        /// <summary>
        /// Each nullable property is applied only when it has a value. A false Topmost is written,
        /// while an unset Topmost is not.
        /// </summary>
        public void ApplyTo(Window window)
        {
            ArgumentGuard.VerifyNullObject(window, nameof(window));

            if (Title != null)
            {
                window.Title = Title;
            }

            if (Icon != null)
            {
                window.Icon = Icon;
            }

            if (WindowStyle != null)
            {
                window.WindowStyle = WindowStyle.Value;
            }

            if (ShowInTaskbar != null)
            {
                window.ShowInTaskbar = ShowInTaskbar.Value;
            }

            if (WindowStartupLocation != null)
            {
                window.WindowStartupLocation = WindowStartupLocation.Value;
            }

            if (Topmost != null)
            {
                window.Topmost = Topmost.Value;
            }

            if (SizeToContent != null)
            {
                window.SizeToContent = SizeToContent.Value;
            }

            if (ResizeMode != null)
            {
                window.ResizeMode = ResizeMode.Value;
            }

            if (Width != null)
            {
                window.Width = Width.Value;
            }

            if (Height != null)
            {
                window.Height = Height.Value;
            }

            if (MinWidth != null)
            {
                window.MinWidth = MinWidth.Value;
            }

            if (MinHeight != null)
            {
                window.MinHeight = MinHeight.Value;
            }

            if (Padding != null)
            {
                window.Padding = Padding.Value;
            }
        }

    }
}
