namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows;
    using Ixdalin.OnvifCameraEventDriverTool.ViewModels;

    /// <summary>
    /// Interaction logic for ScanVsgsView.xaml
    /// </summary>
    public partial class ScanVsgsView : Window, ICloseable
    {
        public ScanVsgsView()
        {
            this.InitializeComponent();
        }
    }
}
