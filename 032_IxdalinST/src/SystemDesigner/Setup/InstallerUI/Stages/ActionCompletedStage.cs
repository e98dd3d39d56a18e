/*
 * Final stage after an action finishes. In auto mode, entering it runs the view model's
 * FinishCommand, since StageBase.CanMoveForward returns true.
 */
using System.Security.Cryptography;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
    public class ActionCompletedStage : StageBase
    {
        public ActionCompletedStage(InstallationWizardData data) : base(data) { }
        public override void OnEnter()
        {
            base.OnEnter();
            if (Data.IsAutoMode && CanMoveForward())
            {
                Data.InstallerViewModel.FinishCommand.Execute(null);
            }
        }
    }
}
