using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>The project palette: the summary tree of the active drawing's fire project.</summary>
    public partial class ProjectView : System.Windows.Controls.UserControl, IProjectView
    {
        public ProjectView(IProjectViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void OnSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (DataContext is ProjectViewModel viewModel)
            {
                viewModel.SelectedItem = e.NewValue as SummaryItem;
            }
        }
    }
}
