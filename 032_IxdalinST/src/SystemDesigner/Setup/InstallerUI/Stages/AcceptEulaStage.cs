/*
 * EULA step of the wizard: moving forward leads to choosing the install location, but only once
 * Data.IsEulaAccepted is set. Moving backward returns to language selection.
 */
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class AcceptEulaStage : StageBase
	{
		public AcceptEulaStage(InstallationWizardData data) : base(data)
		{
		}

		public override IStage MoveForward()
		{
			if (!Data.IsEulaAccepted)
			{
				throw new EulaNotAcceptedException();
			}
			return new BrowseInstallLocationStage(Data);
		}

		public override IStage MoveBackward()
		{
			return new SelectLanguageStage(Data);
		}

		public override bool CanMoveBackward()
		{
			return true;
		}

		public override bool CanMoveForward()
		{
			return Data.IsEulaAccepted;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// Auto mode advances only when the EULA is already accepted; otherwise the wizard
			// waits here.
			if (Data.IsAutoMode && CanMoveForward())
			{
				Data.InstallerViewModel.NextCommand.Execute(null);
			}
		}
	}
}
