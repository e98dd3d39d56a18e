namespace Ixdalin.OnvifCameraEventDriverTool
{
    using System.Windows;

    /// <summary>
    /// Starts the tool: App.xaml opens MainWindow, whose view model shows the login page.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// True when the code runs without a WPF application (unit tests): UI work then runs inline
        /// and the wait cursor is left alone.
        /// </summary>
        public static bool IsUnitTesting => Current == null;

        protected override void OnStartup(StartupEventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();
            base.OnStartup(e);
        }
    }
}
