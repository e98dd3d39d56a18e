/*
 * Backs an installer wizard page that collects an install folder and a company name. The folder
 * comes from a registry value when one exists, otherwise from a default under Program Files (x86)
 * or the bootstrapper's "InstallFolder" variable. The company name is prefilled from an
 * appsettings.json in that folder. Field errors come from a ValidationHelper through
 * IDataErrorInfo, but only between Initialize and RollbackPage. CommitPage writes both trimmed
 * values back to bootstrapper string variables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using BootstrapperPackageStates = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
	/// <summary>
	/// This is the common page for MobileAccess and MobileAccess Server configuration
	/// </summary>
	public class CommonConfigPage : InstallerPageBase, IDataErrorInfo
	{
		private readonly Package _package;
		private readonly BootstrapperModel _bootstrapper;
		private readonly InstallerViewModel _installerViewModel;
		private readonly ValidationHelper _validator;
		/// <summary>
		/// False until Initialize runs and again after RollbackPage; while false the IDataErrorInfo
		/// indexer reports no errors.
		/// </summary>
		private bool _validationEnabled;

		private string _companyName;
		private string _installFolder;
		private bool _isInstalled = false;
		/// <summary>
		/// Set only by GetInstallFolder when the registry holds a non-empty folder; it feeds
		/// IsBrowseBtnEnabled.
		/// </summary>
		private bool _installFolderFound = false;

		public List<IxdalinProgressBarItem> ProgressBarItems { get; set; }
		public int ProgressBarActiveIndex { get; set; }

		public CommonConfigPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
		{
			_package = package;
			_bootstrapper = bootstrapper;
			_installerViewModel = installerViewModel;

			this.IsNextButtonVisible = true;
			this.IsBackButtonVisible = true;
			this.IsCancelButtonVisible = true;

			// Any property change re-queries the Next command, so its enabled state follows the
			// fields.
			PropertyChanged += (sender, args) =>
			 {
				 _installerViewModel?.NextCommand.RaiseCanExecuteChanged();
			 };

			BrowseCommand = new DelegateCommand(DoBrowse, f => true);
			String defaultProgramm86Folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);

			// initialize properties
			this.InstallFolder = GetInstallFolder() ?? defaultProgramm86Folder + @"\Ixdalin Sicherheitssysteme\Ixdalin Mobile Access";
			this.CompanyName = "";

			// The company name is read once, at construction, from the folder chosen just above; a
			// parse error or missing "Settings" section is swallowed and leaves the name empty.
			var mobileAccessSettingsPath = Path.Combine(InstallFolder, "appsettings.json");
			if (File.Exists(mobileAccessSettingsPath))
			{
				try
				{
					var json = JObject.Parse(File.ReadAllText(mobileAccessSettingsPath));

					CompanyName = json["Settings"].Value<string>("CompanyName");
				}
				catch
				{
					//JSON parsing error
				}
			}

			// create validator
			_validator = new ValidationHelper();
			// InstallFolder must be non-empty, a valid path and at most 128 characters.
			_validator.AddNonEmptyRule(nameof(InstallFolder), () => InstallFolder);
			_validator.AddRule(
				nameof(InstallFolder),
				() => InstallFolder,
				PathUtil.IsValidPath,
				Resources.Validation_InvalidPath);
			_validator.AddMaxLenRule(
				nameof(InstallFolder),
				() => InstallFolder,
				128,
				string.Format(Resources.Validation_ValueTooLong, 128));
			// The value is trimmed first, so a name of only spaces fails the rule.
			_validator.AddNonEmptyRule(nameof(CompanyName), () => CompanyName?.Trim());

			// Defaults to the co-located steps; Initialize may switch to the distributed list.
			ProgressBarItems = CoLocated;
			ProgressBarActiveIndex = 4;
		}

		public string InstallFolder
		{
			get { return _installFolder; }
			set
			{
				if (!string.Equals(value, _installFolder))
				{
					_installFolder = value;
					OnPropertyChanged(nameof(InstallFolder));
					// FreeSpace is computed from the folder, so it is refreshed whenever the
					// folder changes.
					OnPropertyChanged(nameof(FreeSpace));
					_installerViewModel?.NextCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public bool IsInstalled
		{
			get => _isInstalled;
			set
			{
				if (_isInstalled != value)
				{
					_isInstalled = value;
					OnPropertyChanged(nameof(IsInstalled));
					BrowseCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public string FreeSpace
		{
			get
			{
				return DiskUtil.GetFreeSpace(InstallFolder);
			}
		}

		public bool IsBrowseBtnEnabled
		{
			get
			{
				// && binds tighter than ||, so browsing is enabled when no registry folder was
				// found, or when the request state is none of Cache, Present or Repair; e.g. a
				// found folder with state Repair disables it.
				return !_installFolderFound || _package.RequestState != RequestState.Cache && _package.RequestState != RequestState.Present && _package.RequestState != RequestState.Repair;
			}
		}

		public string CompanyName
		{
			get { return _companyName; }
			set
			{
				if (!string.Equals(value, _companyName))
				{
					_companyName = value;
					OnPropertyChanged(nameof(CompanyName));
					_installerViewModel?.NextCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public DelegateCommand BrowseCommand { get; }

		public override bool ShouldBeDisplayed(LaunchAction action)
		{
			if (action == LaunchAction.Uninstall)
				return false;

			if (_package == null)
				return false;

			if (!PageFactory.IsDistributed(_bootstrapper))
				return true;

			// Reached only when distributed, so this reduces to IsDistributedMobileAccess.
			return PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedMobileAccess(_bootstrapper);
		}

		public override void Initialize()
		{
			if (_package != null)
			{
				IsInstalled = _package.IsInstalledOrUpgrading();
			}

			// The registry value takes precedence over the bootstrapper variable; trailing
			// backslashes are stripped, so "C:\App\" becomes "C:\App".
			String installFolder = GetInstallFolder() ?? _bootstrapper.GetStringVariable("InstallFolder");
			if (installFolder != null)
			{
				InstallFolder = installFolder.TrimEnd('\\');
			}
			if (PageFactory.IsDistributed(_bootstrapper))
			{
				ProgressBarItems = DistributedMobileAccess;
				// The distributed flow has one more step before this page, hence index 5 instead
				// of 4.
				ProgressBarActiveIndex = 5;
			}
			else
			{
				ProgressBarItems = CoLocated;
				ProgressBarActiveIndex = 4;
			}

			OnPropertyChanged(nameof(ProgressBarActiveIndex));
			OnPropertyChanged(nameof(ProgressBarItems));
			// Validation is enabled last, so errors appear only once the page is set up.
			_validationEnabled = true;
		}

		public override bool ValidatePage()
		{
			return _validator.ValidateAll();
		}

		public override bool CommitPage()
		{
			// Both values are trimmed before they are stored.
			_bootstrapper.UpdateStringVariable("InstallFolder", _installFolder.Trim());
			_bootstrapper.UpdateStringVariable("CompanyName", CompanyName.Trim());
			return true;
		}

		public override bool RollbackPage()
		{
			// Raising change for both fields makes bound views re-query the indexer, which now
			// returns empty and clears any shown errors.
			_validationEnabled = false;
			OnPropertyChanged(nameof(InstallFolder));
			OnPropertyChanged(nameof(CompanyName));

			return true;
		}

		private String GetInstallFolder()
		{
			try
			{
				// The 64-bit view is opened and WOW6432Node named explicitly, so the 32-bit
				// registry location is read from either process bitness; any exception yields
				// null.
				using (var view64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
				using (var key = view64.OpenSubKey(@"SOFTWARE\WOW6432Node\Ixdalin Sicherheitssysteme\Ixdalin Mobile Access"))
				{
					// Value to return.
					if (key != null && key.GetValueNames().Contains("InstallFolder"))
					{
						var installFolder = key.GetValue("InstallFolder")?.ToString();
						if (!string.IsNullOrEmpty(installFolder))
						{
							// Only a non-empty value counts as found, though an empty one is still
							// returned.
							_installFolderFound = true;
							OnPropertyChanged(nameof(IsBrowseBtnEnabled));
						}
						// Return the value.
						return installFolder;
					}
				}

				return null;
			}
			catch
			{
				return null;
			}
		}

		string IDataErrorInfo.Error
		{
			get { return string.Empty; }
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

		private void DoBrowse(object data = null)
		{
			using (var folderDialog = new FolderBrowserDialog())
			{
				// The dialog starts at the current folder; cancelling leaves InstallFolder
				// unchanged.
				folderDialog.SelectedPath = this.InstallFolder;
				if (folderDialog.ShowDialog() == DialogResult.OK)
				{
					this.InstallFolder = folderDialog.SelectedPath;
				}
			}
		}
	}
}
