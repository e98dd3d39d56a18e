namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditMappingView.xaml
    /// </summary>
    public partial class EditMappingView : UserControl
    {
        public EditMappingView()
        {
            this.InitializeComponent();
        }
    }
}
