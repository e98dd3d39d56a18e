/*
 * Code-behind for a WPF page that copies each password box edit into the view model found in its
 * DataContext.
 */
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Ace.Bootstrapper.Common.Views
{
    /// <summary>
    /// Interaction logic for SqlConfigPageView.xaml
    /// </summary>
    public partial class SqlConfigPageView : UserControl
    {
        public SqlConfigPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is unset or of another type, so callers must check.
        /// </summary>
        public SqlConfigPage ViewModel => DataContext as SqlConfigPage;

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // PasswordBox has no bindable password, so the handler copies SecurePassword by
                // hand.
                ViewModel.SqlPassword = ((PasswordBox)sender).SecurePassword;
            }
        }
    }
}
