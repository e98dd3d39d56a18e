/*
 * Adds nothing to StageBase, so moving forward or backward throws.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class SecondInstallerInstanceStage: StageBase
	{
		public SecondInstallerInstanceStage(InstallationWizardData data) : base(data)
		{
		}
	}
}
