using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// SQL Server of the package's database: a local or remote server, its instance and the
    /// login (none for Windows authentication), with a connection test. Committed to the engine
    /// variables SqlServer, SqlInstance, SqlUserName and SqlPassword.
    /// </summary>
    public class SqlConfigPage : InstallerPageBase, IDataErrorInfo
    {
        private static readonly Regex InstanceNamePattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_$]{0,15}$");

        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private readonly ValidationHelper _validator;
        private bool _validationEnabled;
        private bool _isLocalDatabase = true;
        private string _sqlServer = Environment.MachineName;
        private string _sqlInstance;
        private string _sqlUserName;
        private SecureString _sqlPassword = new SecureString();
        private string _connectionStatus;
        private bool _isConnectionFailed;

        public SqlConfigPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            PropertyChanged += (sender, args) => _installerViewModel?.NextCommand.RaiseCanExecuteChanged();

            TestConnectionCommand = new DelegateCommand(() => TestConnectionAsync(), () => ValidatePage());
            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;

            _validator = new ValidationHelper();
            _validator.AddNonEmptyRule(nameof(SqlServer), () => SqlServer?.Trim());
            _validator.AddRule(nameof(SqlInstance), () => SqlInstance, v => string.IsNullOrWhiteSpace(v) || InstanceNamePattern.IsMatch(v.Trim()), Resources.SqlConfigPage_InvalidInstanceName);
        }

        public DelegateCommand TestConnectionCommand { get; }

        /// <summary>
        /// A local database uses this machine's SQL Server; a remote one the server entered.
        /// </summary>
        public bool IsLocalDatabase
        {
            get => _isLocalDatabase;
            set
            {
                if (_isLocalDatabase != value)
                {
                    _isLocalDatabase = value;
                    OnPropertyChanged(nameof(IsLocalDatabase));
                    if (value)
                    {
                        SqlServer = Environment.MachineName;
                    }
                }
            }
        }

        public string SqlServer
        {
            get => _sqlServer;
            set => Set(ref _sqlServer, value, nameof(SqlServer));
        }

        public string SqlInstance
        {
            get => _sqlInstance;
            set => Set(ref _sqlInstance, value, nameof(SqlInstance));
        }

        public string SqlUserName
        {
            get => _sqlUserName;
            set => Set(ref _sqlUserName, value, nameof(SqlUserName));
        }

        public SecureString SqlPassword
        {
            get => _sqlPassword;
            set
            {
                _sqlPassword = value;
                OnPropertyChanged(nameof(SqlPassword));
            }
        }

        public string ConnectionStatus
        {
            get => _connectionStatus;
            private set => Set(ref _connectionStatus, value, nameof(ConnectionStatus));
        }

        public bool IsConnectionFailed
        {
            get => _isConnectionFailed;
            private set
            {
                _isConnectionFailed = value;
                OnPropertyChanged(nameof(IsConnectionFailed));
            }
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall || _package == null)
            {
                return false;
            }

            return _package.RequestState == RequestState.Cache || _package.RequestState == RequestState.Present;
        }

        public override void Initialize()
        {
            var server = _bootstrapper.GetStringVariable("SqlServer");
            if (!string.IsNullOrEmpty(server))
            {
                IsLocalDatabase = string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
                SqlServer = server;
            }

            SqlInstance = _bootstrapper.GetStringVariable("SqlInstance") ?? SqlInstance;
            SqlUserName = _bootstrapper.GetStringVariable("SqlUserName") ?? SqlUserName;
            _validationEnabled = true;
        }

        public override bool ValidatePage()
        {
            return _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            _bootstrapper.UpdateStringVariable("SqlServer", SqlServer.Trim());
            _bootstrapper.UpdateStringVariable("SqlInstance", SqlInstance?.Trim());
            _bootstrapper.UpdateStringVariable("SqlUserName", SqlUserName?.Trim());
            _bootstrapper.UpdateStringVariable("SqlPassword", SqlPassword);
            return true;
        }

        public override bool RollbackPage()
        {
            _validationEnabled = false;
            OnPropertyChanged(nameof(SqlServer));
            OnPropertyChanged(nameof(SqlInstance));
            return true;
        }

        string IDataErrorInfo.Error => string.Empty;

        string IDataErrorInfo.this[string columnName] => _validationEnabled ? _validator.CheckRules(columnName) : string.Empty;

        /// <summary>
        /// Opens a connection with the entered values and shows whether it worked.
        /// </summary>
        public async Task TestConnectionAsync()
        {
            ConnectionStatus = null;
            IsConnectionFailed = false;
            string connectionString;
            try
            {
                connectionString = GetConnectionString();
            }
            catch (ArgumentException)
            {
                IsConnectionFailed = true;
                ConnectionStatus = Resources.SqlConfigPage_SqlBadParameters;
                return;
            }

            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    await connection.OpenAsync();
                }

                ConnectionStatus = Resources.SqlConfigPage_SqlConnectionSuccessful;
            }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
            {
                _bootstrapper.Log(LogLevel.Standard, "SQL connection test failed: " + ex.Message);
                IsConnectionFailed = true;
                ConnectionStatus = Resources.SqlConfigPage_SqlConnectionFailed;
            }
        }

        private string GetConnectionString()
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = string.IsNullOrWhiteSpace(SqlInstance) ? SqlServer.Trim() : SqlServer.Trim() + "\\" + SqlInstance.Trim(),
                InitialCatalog = "master",
                ConnectTimeout = 5,
            };
            if (string.IsNullOrWhiteSpace(SqlUserName))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = SqlUserName.Trim();
                var pointer = Marshal.SecureStringToGlobalAllocUnicode(SqlPassword ?? new SecureString());
                try
                {
                    builder.Password = Marshal.PtrToStringUni(pointer);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(pointer);
                }
            }

            return builder.ConnectionString;
        }

        private void Set(ref string field, string value, string propertyName)
        {
            if (field != value)
            {
                field = value;
                OnPropertyChanged(propertyName);
                TestConnectionCommand?.RaiseCanExecuteChanged();
            }
        }
    }
}
