/*
 * Language step of an install. Constructing it sets WizardAction to Install. Moving forward needs
 * a non-empty SelectedLanguageCode and leads to the EULA stage.
 */
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages.Exceptions;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public class SelectLanguageStage : StageBase
	{
		public SelectLanguageStage(InstallationWizardData data) : base(data)
		{
			Data.WizardAction = WizardActions.Install;
		}

		public override IStage MoveForward()
		{
			if (string.IsNullOrEmpty(Data.SelectedLanguageCode))
			{
                throw new LanguageNotSetException();
			}
			return new AcceptEulaStage(Data);
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// Auto mode runs NextCommand at once, because CanMoveForward keeps the base value of
			// true.
			if (Data.IsAutoMode && CanMoveForward())
			{
				Data.InstallerViewModel.NextCommand.Execute(null);
			}
		}
	}
}
