using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    public partial class ConfigureLibraryView : System.Windows.Window, IConfigureLibraryView, IClosable
    {
        public ConfigureLibraryView(IConfigureLibraryViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
