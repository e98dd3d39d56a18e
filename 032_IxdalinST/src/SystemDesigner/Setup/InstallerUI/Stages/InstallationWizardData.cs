/*
 * Mutable state shared by every stage and handed from each stage to the next, so choices survive
 * navigation. WizardAction stays null until a stage constructor sets it.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class InstallationWizardData
	{
		public InstallationWizardData(InstallerWindowViewModel viewModel)
		{
			InstallerViewModel = viewModel;
		}

		public WizardActions? WizardAction { get; set; }

		public string InstallLocation { get; set; }

		public string SelectedLanguageCode { get; set; }

		public bool IsEulaAccepted { get; set; }

		public bool IsAutoMode { get; set; }

		public InstallerWindowViewModel InstallerViewModel { get; }
	}
}
