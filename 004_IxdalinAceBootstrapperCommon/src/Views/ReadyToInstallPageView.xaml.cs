/*
 * Code-behind for a WPF user control that only builds its visual tree from its XAML and holds no
 * logic or state of its own.
 */
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Ixdalin.Ace.Bootstrapper.Common.Views
{
    /// <summary>
    /// Interaction logic for ReadyToInstallPageView.xaml
    /// </summary>
    public partial class ReadyToInstallPageView : UserControl
    {
        public ReadyToInstallPageView()
        {
            // Loads the paired XAML markup.
            InitializeComponent();
        }
    }
}
