namespace Ixdalin.OnvifCameraEventDriverTool
{
    using Ixdalin.Frontend.Framework.Wpf;
    using Ixdalin.OnvifCameraEventDriverTool.ViewModels;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : StyleableWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        /// <param name="styleManager">The style manager.</param>
        public MainWindow(IWindowStyleManager styleManager) : base(styleManager)
        {
            // This constructor never wires Closing to the view model, so OnWindowClosing runs only
            // for windows made with the parameterless constructor.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            // The view model comes from the DataContext declared in the XAML, so it exists only
            // after InitializeComponent. If the DataContext were not a MainWindowViewModel, the
            // "as" cast would give null and the next line would throw.
            MainWindowViewModel mainWindowViewModel = this.DataContext as MainWindowViewModel;
            this.Closing += mainWindowViewModel.OnWindowClosing;
        }
    }
}
