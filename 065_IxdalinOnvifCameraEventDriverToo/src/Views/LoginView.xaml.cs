namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Ixdalin.OnvifCameraEventDriverTool.ViewModels;
    using Ixdalin.VideoSdkApi;

    /// <summary>
    /// Interaction logic for LoginView.xaml. The password box cannot be bound, so its secure
    /// password is handed to the view model; Scan opens the VSG scan dialog and a chosen device
    /// fills in address and port.
    /// </summary>
    public partial class LoginView : UserControl
    {
        private const uint ScanTimeout = 5000;

        public LoginView()
        {
            this.InitializeComponent();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is LoginViewModel loginViewModel)
            {
                loginViewModel.Password = this.passwordBox.SecurePassword;
            }
        }

        private void OnScanClick(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is LoginViewModel loginViewModel))
            {
                return;
            }

            using (var scanViewModel = new ScanVsgsViewModel(new VsdkDeviceDetector(ScanTimeout, false), device => device.IpAddress))
            {
                var scanView = new ScanVsgsView { DataContext = scanViewModel, Owner = Window.GetWindow(this) };
                scanViewModel.RaiseSelectedDeviceData += loginViewModel.OnSelectedScanDevice;
                scanView.Closing += scanViewModel.OnWindowClosing;
                scanViewModel.ShowScanView();
                scanView.ShowDialog();
            }
        }
    }
}
