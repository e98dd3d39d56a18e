/*
 * Stage shown after a failure, reached through StageBase.MoveOnError.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class ErrorStage : StageBase
	{
		public ErrorStage(InstallationWizardData data) : base(data)
		{
		}
	}
}
