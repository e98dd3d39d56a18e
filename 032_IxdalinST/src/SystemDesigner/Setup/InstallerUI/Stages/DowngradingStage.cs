/*
 * Sets the action to Downgrade when constructed and reports that forward moves are not allowed.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class DowngradingStage : StageBase
	{
		public DowngradingStage(InstallationWizardData data) : base(data)
		{
			Data.WizardAction = WizardActions.Downgrade;
		}

		public override bool CanMoveForward()
		{
			return false;
		}
	}
}
