/*
 * Base for every wizard stage; it holds the shared InstallationWizardData. By default, moving
 * forward or backward throws InvalidOperationException, an error leads to ErrorStage, a cancel
 * leads to ActionCancelledStage, and CanMoveBackward is false.
 */
using System;
namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
	public abstract class StageBase : IStage
	{
		private readonly InstallationWizardData _data;

		protected StageBase(InstallationWizardData data)
		{
			_data = data;
		}

		public InstallationWizardData Data
		{
			get { return _data; }
		}

		public virtual IStage MoveBackward()
		{
			throw new InvalidOperationException();
		}

		public virtual IStage MoveForward()
		{
			throw new InvalidOperationException();
		}

		public virtual IStage MoveOnError()
		{
			return new ErrorStage(Data);
		}

		public virtual IStage MoveOnCancel()
		{
			return new ActionCancelledStage(Data);
		}

		public virtual bool CanMoveBackward()
		{
			return false;
		}

		public virtual bool CanMoveForward()
		{
			return true;
		}

		/// <summary>
		/// Hook run on entering a stage; the overrides here call it first and then may
		/// auto-advance.
		/// </summary>
		public virtual void OnEnter()
		{
		}
	}
}
