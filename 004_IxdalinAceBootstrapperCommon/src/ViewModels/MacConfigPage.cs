/*
 * Wizard page view model that gathers a DMS host name and port, a twin mode number and a twin MAC
 * host name for the installer. Its constructor prefills these values from registry entries and
 * registers validation rules. WPF bindings read errors through the IDataErrorInfo indexer, but
 * only after Initialize has turned validation on. CommitPage then writes the trimmed values into
 * bootstrapper string variables, and RollbackPage turns validation off again.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Win32;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
	public class MacConfigPage : InstallerPageBase, System.ComponentModel.IDataErrorInfo
	{
		public MacConfigPage() :
			this(
				package: new Package(),
				bootstrapper: new BootstrapperModel(),
				installerViewModel: new InstallerViewModel())
		{
		}

		public MacConfigPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
		{
			_package = package;
			_bootstrapper = bootstrapper;
			_installerViewModel = installerViewModel;

			IsCancelButtonVisible = true;
			IsNextButtonVisible = true;
			IsBackButtonVisible = true;

			// Defaults that stay in place when the matching registry values are absent.
			TwinMacMode = "1";
			DmsPort = "6002";

			var dmsReg = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Micos\\MAC\\IPC", "MAC_SENDTO_DMS", null);
			if (dmsReg != null)
			{
				// The stored value is split on colons, so "host:6002/tcp" yields DmsName "host"
				// and, on the next line, DmsPort "6002" once "/tcp" is stripped.
				DmsName = dmsReg.ToString().Split(':').First();
				DmsPort = dmsReg.ToString().Split(':').Skip(1).First().Replace("/tcp", "");
			}

			var systemNumberReg = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Micos\\MAC\\SystemParameter", "MAC_SYSTEMNUMBER", null);
			if (systemNumberReg != null)
			{
				// Every '#' is removed, so a stored "#2" becomes mode "2".
				TwinMacMode = systemNumberReg.ToString().Replace("#", "");
			}

			var twinMacReg = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Micos\\MAC\\IPC", "MAC_SENDTO_TWIN", null);
			if (twinMacReg != null)
			{
				// Only the exact suffix ":6199/tcp" is removed, so "peer:6199/tcp" becomes "peer"
				// while a value with any other port is kept whole.
				TwinMacName = twinMacReg.ToString().Replace(":6199/tcp", "");
			}

			_validator = new ValidationHelper();
			// Rule keys must match the property names, because the IDataErrorInfo indexer looks
			// rules up by the bound column name.
			_validator.AddNonEmptyRule("DmsName", () => DmsName, Resources.MacConfigDmsNameError);
			_validator.AddNonEmptyRule("DmsPort", () => DmsPort, Resources.MacConfigDmsPortError);
			// DmsPort is checked twice: it must be non-empty and it must parse as an integer.
			_validator.AddRule("DmsPort", () => DmsPort, ValidateDmsPort, Resources.MacConfigDmsPortError);
			_validator.AddRule("TwinMacMode", () => TwinMacMode, x => x == "1" || x == "2", Resources.MacConfigTwinMacModeError);
		}

		public string DmsName
		{
	get { return _dmsName; }
	// Raising CanExecuteChanged on each real change makes the Next command re-evaluate whether it
	// can run.
	set { if (_dmsName != value) { _dmsName = value; OnPropertyChanged(nameof(DmsName)); _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); } }
	}

		public string DmsPort
		{
	get { return _dmsPort; }
	set { if (_dmsPort != value) { _dmsPort = value; OnPropertyChanged(nameof(DmsPort)); _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); } }
	}

		public string TwinMacMode
		{
	get { return _twinMacMode; }
	set { if (_twinMacMode != value) { _twinMacMode = value; OnPropertyChanged(nameof(TwinMacMode)); _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); } }
	}

		public string TwinMacName
		{
	get { return _twinMacName; }
	set { if (_twinMacName != value) { _twinMacName = value; OnPropertyChanged(nameof(TwinMacName)); _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); } }
	}

		/// <summary>
		/// The page is hidden during uninstall and when no package is supplied.
		/// </summary>
		public override bool ShouldBeDisplayed(LaunchAction action)
		{
			if (action == LaunchAction.Uninstall)
			{
				return false;
			}

			if (_package == null)
			{
				return false;
			}

			// The page is shown only when the package is requested to be cached or present.
			switch (_package.RequestState)
			{
				case RequestState.Cache:
				case RequestState.Present:
					return true;
				default:
					return false;
			}
		}

		public override void Initialize()
		{
			// Until this runs, the indexer reports no errors, so fields do not show as invalid
			// before the page is initialized.
			_validationEnabled = true;
		}

		public override bool ValidatePage()
		{
			return _validator.ValidateAll();
		}

		public override bool CommitPage()
		{
			// Values are trimmed before they are stored, and the twin mode is saved under the
			// variable MACNUMBER.
			_bootstrapper.UpdateStringVariable("DMSNAME", DmsName.Trim());
			_bootstrapper.UpdateStringVariable("DMSPORT", DmsPort.Trim());
			_bootstrapper.UpdateStringVariable("MACNUMBER", TwinMacMode.Trim());

			// An empty twin name leaves TWINMACNAME untouched rather than writing an empty string.
			if (!string.IsNullOrEmpty(TwinMacName))
			{
				_bootstrapper.UpdateStringVariable("TWINMACNAME", TwinMacName.Trim());
			}

			return true;
		}

		public override bool RollbackPage()
		{
			// Turning validation off and re-raising change notifications for both DMS fields makes
			// their bindings query the indexer again, which now returns empty and clears any error
			// display.
			_validationEnabled = false;
			OnPropertyChanged(nameof(DmsName));
			OnPropertyChanged(nameof(DmsPort));
			return true;
		}

		System.String System.ComponentModel.IDataErrorInfo.Error
		{
			get { return string.Empty; }
		}

		System.String System.ComponentModel.IDataErrorInfo.this[System.String columnName]
		{
			get
			{
				if (!_validationEnabled)
				{
					return string.Empty;
				}

				// While validation is on, the result comes from the rules registered in the
				// constructor for this property name.
				return _validator.CheckRules(columnName);
			}
		}

		private bool ValidateDmsPort(string port)
		{
			int portNumber;
			return int.TryParse(port, out portNumber);
		}

		private readonly Package _package;
		private readonly BootstrapperModel _bootstrapper;
		private readonly InstallerViewModel _installerViewModel;
		private readonly ValidationHelper _validator;
		private bool _validationEnabled;
		private string _dmsName;
		private string _dmsPort;
		private string _twinMacMode;
		private string _twinMacName;
	}
}
