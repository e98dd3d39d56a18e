using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    public partial class SelectPanelAndLoopView : System.Windows.Window, ISelectPanelAndLoopView, IClosable
    {
        public SelectPanelAndLoopView(ISelectPanelAndLoopViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
