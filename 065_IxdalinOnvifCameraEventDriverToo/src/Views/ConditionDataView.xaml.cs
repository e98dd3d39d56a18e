namespace Ixdalin.OnvifCameraEventDriverTool.Views
{
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for ConditionDataView.xaml
    /// </summary>
    public partial class ConditionDataView : UserControl
    {
        /// <summary>
        /// new row control template.
        /// </summary>
        private ControlTemplate newRowControlTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionDataView" /> class.
        /// </summary>
        public ConditionDataView()
        {
            this.InitializeComponent();

            // The template is looked up once when the view is built, and the constructor fails
            // fast if the key is gone, so a missing template never goes unnoticed while rows load.
            this.newRowControlTemplate =
                (ControlTemplate)this.conditionDataGrid.FindResource("NewRow_ControlTemplate");
            if (this.newRowControlTemplate == null)
            {
                throw new System.NullReferenceException(
                    "Unable to find NewRow_ControlTemplate from the conditionDataGrid resources.");
            }
        }

        /// <summary>
        /// The on data grid loading row.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDataGridLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Only the placeholder row that the grid shows for adding a new item gets the special
            // template. Rows holding real items keep the default template.
            if (e.Row.Item == CollectionView.NewItemPlaceholder)
            {
                e.Row.Template = this.newRowControlTemplate;
                // The row is laid out again right away so that the template swap takes effect
                // while the row is being loaded.
                e.Row.UpdateLayout();
            }
        }
    }
}
