/*
 * Uninstall/repair step. Constructing it sets WizardAction to Uninstall, and moving forward leads
 * to ProgressStage only while an action value is present.
 */
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class UninstallRepairStage : StageBase
	{
		public UninstallRepairStage(InstallationWizardData data) : base(data)
		{
			Data.WizardAction = WizardActions.Uninstall;
		}

		public override IStage MoveForward()
		{
			if (!Data.WizardAction.HasValue)
			{
				throw new WizardActionNotSetException();
			}

			return new ProgressStage(Data);
		}
	}
}
