/*
 * Install location step, between the EULA and progress stages. Moving forward needs a non-empty
 * Data.InstallLocation and leads to ProgressStage.
 */
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class BrowseInstallLocationStage : StageBase
	{
		public BrowseInstallLocationStage(InstallationWizardData data) : base(data)
		{
		}

		public override IStage MoveForward()
		{
			if (string.IsNullOrEmpty(Data.InstallLocation))
			{
				throw new InstallLocationIsEmptyException();
			}
			return new ProgressStage(Data);
		}

		public override IStage MoveBackward()
		{
			return new AcceptEulaStage(Data);
		}

		public override bool CanMoveBackward()
		{
			return true;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// CanMoveForward keeps the base result of true, so in auto mode InstallCommand runs
			// even when no location is set.
			if (Data.IsAutoMode && CanMoveForward())
			{
				Data.InstallerViewModel.InstallCommand.Execute(null);
			}
		}
	}
}
