using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;

namespace Ixdalin.Ace.Bootstrapper.Common
{
    /// <summary>
    /// The installer window: shows the current wizard page, the ready/progress/result view and
    /// the wizard's buttons. Detection starts once the window has a handle.
    /// </summary>
    public partial class InstallerShell : Window
    {
        private readonly InstallerViewModel _viewModel;

        public InstallerShell(InstallerViewModel viewModel, string title)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
            Title = title;
            SourceInitialized += OnSourceInitialized;
            viewModel.CloseRequested += (sender, args) => Close();
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            _viewModel.Start(new WindowInteropHelper(this).Handle);
        }

        /// <summary>
        /// A PasswordBox cannot be bound, so its secure password is handed to the page here.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            switch (passwordBox.DataContext)
            {
                case DistributedACSCreateFilePage createFilePage:
                    createFilePage.UserPassword = passwordBox.SecurePassword;
                    break;
                case DistributedMobileAccessUploadFilePage uploadFilePage:
                    uploadFilePage.SettingFilePassword = passwordBox.SecurePassword;
                    break;
            }
        }
    }
}
