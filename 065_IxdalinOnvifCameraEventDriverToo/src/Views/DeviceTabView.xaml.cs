namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DeviceTabView.xaml
    /// </summary>
    public partial class DeviceTabView : UserControl
    {
        public DeviceTabView()
        {
            this.InitializeComponent();
        }
    }
}
