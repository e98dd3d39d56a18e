/*
 * Stage shown while the chosen action runs; moving forward leads to ActionCompletedStage.
 */
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
    public class ProgressStage : StageBase
    {
        public ProgressStage(InstallationWizardData data)
            : base(data)
        {
        }

        public override IStage MoveForward()
        {
            return new ActionCompletedStage(Data);
        }
    }
}
