using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>
    /// Position, size and state of the main window, kept in the configuration between runs
    /// (ApplicationViewModel reads it at start and stores it when the window closes).
    /// </summary>
    public class ApplicationWindowState
    {
        public WindowStartupLocation StartupLocation { get; set; } = WindowStartupLocation.CenterScreen;
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; } = 1280;
        public double Height { get; set; } = 800;
        public WindowState State { get; set; } = WindowState.Normal;
    }
}
