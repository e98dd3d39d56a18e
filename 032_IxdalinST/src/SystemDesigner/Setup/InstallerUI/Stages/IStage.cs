namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
    /// <summary>
    /// Interface for Installer stage implementing State Design pattern.
    /// </summary>
    public interface IStage
    {
        InstallationWizardData Data { get; }

        /// <summary>
        /// Each Move method returns the stage that takes over next.
        /// </summary>
        IStage MoveForward();

        IStage MoveBackward();

        IStage MoveOnError();

        IStage MoveOnCancel();

        bool CanMoveBackward();

        bool CanMoveForward();

        void OnEnter();
    }
}
