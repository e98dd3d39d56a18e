/*
 * Final stage after a cancel; it keeps all navigation from StageBase.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class ActionCancelledStage: StageBase
	{
		public ActionCancelledStage(InstallationWizardData data) : base(data)
		{
		}
	}
}
