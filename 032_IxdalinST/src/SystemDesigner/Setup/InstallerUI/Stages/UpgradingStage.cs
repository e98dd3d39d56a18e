/*
 * Upgrade step. Constructing it sets WizardAction to Upgrade, and moving forward goes straight to
 * ProgressStage. In auto mode, entering it runs InstallCommand.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class UpgradingStage : StageBase
	{
		public UpgradingStage(InstallationWizardData data) : base(data)
		{
			Data.WizardAction = WizardActions.Upgrade;
		}

		public override IStage MoveForward()
		{
			return new ProgressStage(Data);
		}

		public override void OnEnter()
		{
			base.OnEnter();
			if (Data.IsAutoMode && CanMoveForward())
			{
				Data.InstallerViewModel.InstallCommand.Execute(null);
			}
		}
	}
}
