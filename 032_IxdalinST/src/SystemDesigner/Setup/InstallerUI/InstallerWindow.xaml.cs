/*
 * Code-behind for the installer window; it only loads the XAML-defined layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    public partial class InstallerWindow : Window
    {
        public InstallerWindow()
        {
            InitializeComponent();
        }
    }
}
