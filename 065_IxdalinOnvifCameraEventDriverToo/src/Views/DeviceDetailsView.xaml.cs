namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DeviceDetailsView.xaml
    /// </summary>
    public partial class DeviceDetailsView : UserControl
    {
        public DeviceDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
