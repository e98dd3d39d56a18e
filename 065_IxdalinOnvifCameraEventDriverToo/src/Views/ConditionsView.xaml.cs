namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows;
    using Ixdalin.OnvifCameraEventDriverTool.ViewModels;

    /// <summary>
    /// Interaction logic for ConditionsView.xaml
    /// </summary>
    public partial class ConditionsView : Window, ICloseable
    {
        public ConditionsView()
        {
            this.InitializeComponent();
        }
    }
}
