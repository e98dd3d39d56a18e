namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows;
    using Ixdalin.OnvifCameraEventDriverTool.ViewModels;

    /// <summary>
    /// Interaction logic for SourcesView.xaml
    /// </summary>
    public partial class SourcesView : Window, ICloseable
    {
        public SourcesView()
        {
            this.InitializeComponent();
        }
    }
}
