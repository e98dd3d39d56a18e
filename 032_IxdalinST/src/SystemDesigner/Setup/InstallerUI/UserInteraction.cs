/*
 * Holds the dispatcher of the thread that constructs it and uses it for shutdown and the UI
 * culture; also offers a folder picker for the install location.
 */
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    // Encapsulates the involved UI related (WPF) services.
    public class UserInteraction
    {
        private readonly Dispatcher _uiDispatcher;

        public UserInteraction()
        {
            // Construct on the UI thread, since Shutdown and UpdateUICulture act on this thread's
            // dispatcher.
            _uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        public void Shutdown()
        {
            _uiDispatcher.InvokeShutdown();
        }

        public string BrowseInstallLocation(string currentLocation)
        {
            var folderBrowserDialog = new FolderBrowserDialog { SelectedPath = currentLocation };
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                currentLocation = folderBrowserDialog.SelectedPath;
            }

            // Returns the given path unchanged unless the dialog is confirmed with OK.
            return currentLocation;
        }

        public void UpdateUICulture(CultureInfo culture)
        {
            _uiDispatcher.Thread.CurrentUICulture = culture;
        }
    }
}
