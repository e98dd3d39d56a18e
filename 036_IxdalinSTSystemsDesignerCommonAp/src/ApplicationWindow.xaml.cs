namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>The main window: it shows the current page (start page or opened project).</summary>
    public partial class ApplicationWindow : System.Windows.Window
    {
        public ApplicationWindow()
        {
            InitializeComponent();
        }
    }
}
