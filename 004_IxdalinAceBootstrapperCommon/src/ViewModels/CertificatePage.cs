/*
 * Collects the host name and optional IP address for a certificate, and whether to create or
 * recreate it, and writes each value to a bootstrapper string variable as it changes. Initialize
 * fills the fields from the machine host name, or from the certificate when GetCertSANInfo returns
 * one, and picks the progress bar for the co-located or distributed ACS flow. Validation errors
 * reach the view through IDataErrorInfo only after Initialize turns them on and stop after
 * RollbackPage turns them off. ValidatePage checks the rules only when a certificate is to be
 * created, and CommitPage writes the trimmed values back to the bootstrapper.
 */
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public partial class CertificatePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        /// <summary>
        /// Holds the DnsName and IPAddress rules: the indexer asks it for the message of one
        /// property, and ValidatePage runs all of them.
        /// </summary>
        private readonly ValidationHelper _validator;
        /// <summary>
        /// Gates the IDataErrorInfo indexer: while false it returns no error text, so nothing is
        /// flagged before Initialize or after RollbackPage.
        /// </summary>
        bool _validationEnabled;

        /// <summary>
        /// Sets only the co-located progress bar at step 5 and shows the create option; no
        /// bootstrapper, validator or view model is attached.
        /// </summary>
        public CertificatePage()
        {
            ProgressBarItems = CoLocated;
            ProgressBarActiveIndex = 5;
            ShowCreateOption = true;
        }

        public CertificatePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            // Every property change makes the Next command re-query whether it can run, so the
            // button follows the current values.
            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;
            _validator = new ValidationHelper();
            _validator.AddNonEmptyRule("DnsName", () => DnsName, null);
            // DnsName must contain no ':' or '/', so values such as "host:443" or "host/path" are
            // rejected along with empty text.
            _validator.AddRule("DnsName",
                new ValidationHelper.Rule<string>(() => DnsName,
                    value => !string.IsNullOrEmpty(value) && value.IndexOf(':') == -1 && value.IndexOf('/') == -1,
                    Resources.Validation_ValueMustBeSpecified));
            _validator.AddRule("IPAddress",
                new ValidationHelper.Rule<string>(() => IPAddress,
                    value => string.IsNullOrEmpty(value) || IsIPAddress(value),
                    Resources.Validation_InvalidIPAddress));
            ProgressBarItems = CoLocated;
            ProgressBarActiveIndex = 5;
        }

        /// <summary>
        /// Plain auto-property with no change notice, which is why Initialize raises
        /// ProgressBarItems and ProgressBarActiveIndex itself after setting them.
        /// </summary>
        public List<IxdalinProgressBarItem> ProgressBarItems
        {
            get; set;
        }

        public int ProgressBarActiveIndex
        {
            get; set;
        }

        public bool IsInstalled
        {
            get
            {
                return _isInstalled;
            }
            set
            {
                if (_isInstalled != value)
                {
                    _isInstalled = value;
                    OnPropertyChanged("IsInstalled");
                }
            }
        }

        private string _dnsName;

        public string DnsName
        {
            get
            {
                return _dnsName;
            }
            set
            {
                if (value == _dnsName)
                {
                    return;
                }
                _dnsName = value;
                OnPropertyChanged("DnsName");
                // The bootstrapper variable is updated on every real change; CommitPage later
                // writes the trimmed value over it.
                _bootstrapper.UpdateStringVariable("DnsName", _dnsName);
            }
        }

        private string _ipAddress;
        public string IPAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                if (value == _ipAddress)
                {
                    return;
                }
                _ipAddress = value;
                OnPropertyChanged("IPAddress");
                _bootstrapper.UpdateStringVariable("IPAddress", _ipAddress);
            }
        }

        private bool _showCreateOption;
        public bool ShowCreateOption
        {
            get
            {
                return _showCreateOption;
            }
            set
            {
                // Unlike the other setters, this one raises PropertyChanged even when the value is
                // unchanged.
                _showCreateOption = value;
                OnPropertyChanged("ShowCreateOption");
            }
        }

        private bool _createOrRecreate;
        public bool CreateOrRecreate
        {
            get
            {
                return _createOrRecreate;
            }
            set
            {
                if (value == _createOrRecreate)
                {
                    return;
                }
                _createOrRecreate = value;
                OnPropertyChanged("CreateOrRecreate");
                OnPropertyChanged("Opacity");
                // Stored as lowercase "true" or "false"; the Opacity notice above lets the view
                // dim its bound controls when nothing is to be created.
                _bootstrapper.UpdateStringVariable("CreateCertificate", value ? "true" : "false");
            }
        }

        /// <summary>
        /// Gives 0.5 while no certificate is to be created and 1 otherwise, recomputed from the
        /// flag on each read.
        /// </summary>
        public double Opacity
        {
            get
            {
                if (!_createOrRecreate)
                {
                    return 0.5;
                }
                else
                {
                    return 1;
                }
            }
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }


            // Distributed ACS setups start with an empty DNS name and the distributed bar at step
            // 4; all other cases take the lowercased local host name and step 5 of the co-located
            // bar.
            if (PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedACS(_bootstrapper))
            {
                DnsName = string.Empty;

                ProgressBarItems = DistributedAcs;
                ProgressBarActiveIndex = 4;
            }
            else
            {
                DnsName = Dns.GetHostName().ToLower();

                ProgressBarItems = CoLocated;
                ProgressBarActiveIndex = 5;
            }

            IPAddress = string.Empty;

            OnPropertyChanged("ProgressBarActiveIndex");
            OnPropertyChanged("ProgressBarItems");

            // Turned on before the certificate values are applied, so the prefilled DnsName and
            // IPAddress are checked by the indexer at once.
            _validationEnabled = true;
            CertSANInfo cert = this.GetCertSANInfo();

            // Without an existing certificate one must be created, so the choice is hidden and
            // forced on; with one, its names prefill the page and recreating is left to the user.
            if (cert == null)
            {
                this.ShowCreateOption = false;
                this.CreateOrRecreate = true;
            }
            else
            {
                this.DnsName = cert.DNSName;
                this.IPAddress = cert.IPAddress == "127.0.0.1" ? string.Empty : cert.IPAddress;
                this.ShowCreateOption = true;
                this.CreateOrRecreate = false;
            }
        }

        public override bool ValidatePage()
        {
            // Keeping an existing certificate skips every rule; only creating or recreating needs
            // a valid DnsName and IPAddress.
            return !_createOrRecreate || _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            // Trim removes surrounding spaces that the setters passed on unchanged.
            _bootstrapper.UpdateStringVariable("DnsName", _dnsName.Trim());
            _bootstrapper.UpdateStringVariable("IPAddress", _ipAddress.Trim());
            _bootstrapper.UpdateStringVariable("CreateCertificate", this._createOrRecreate ? "true" : "false");
            return true;
        }

        public override bool RollbackPage()
        {
            // With validation turned off, raising DnsName makes the view re-query the indexer and
            // clear its error text.
            _validationEnabled = false;
            OnPropertyChanged("DnsName");
            return true;
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }

            // Shown for every action but Uninstall, when the setup is either not distributed or
            // distributed with IsDistributedACS.
            if ((PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedACS(_bootstrapper)) ||
                !PageFactory.IsDistributed(_bootstrapper))
            {
                return true;
            }

            return false;
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (!_validationEnabled)
                {
                    return string.Empty;
                }
                return _validator.CheckRules(columnName);
            }
        }

        #endregion

        #region Private function    
        /// <summary>
        /// Needs a successful parse of the trimmed text plus either exactly three dots or at least
        /// three colons; this rejects short IPv4 forms that TryParse alone accepts, for example
        /// "10.1" with one dot.
        /// </summary>
        private bool IsIPAddress(string addr)
        {
            var countOfDot = addr.Count(ch => '.' == ch);
            var countOfColon = addr.Count(ch => ':' == ch);
            return System.Net.IPAddress.TryParse(addr.Trim(), out _) && (countOfDot == 3 || countOfColon >= 3);
        }
        #endregion

        #region Nested class
        /// <summary>
        /// Immutable pair of a DNS name and an IP address, which Initialize uses to prefill the
        /// page.
        /// </summary>
        class CertSANInfo
        {
            public CertSANInfo(string dnsName, string ipAddress)
            {
                this.DNSName = dnsName;
                this.IPAddress = ipAddress;
            }

            public string DNSName { get; }

            public string IPAddress { get; }
        }
        #endregion
    }
}
