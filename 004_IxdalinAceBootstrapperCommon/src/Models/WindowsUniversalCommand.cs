using System;
using System.Windows.Input;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// Windows Universal Command implementation that is set by user of this class.
    /// </summary>
    public abstract class WindowsUniversalCommand : IWindowsUniversalCommand
    {
        /// <summary>
        /// Can be overridden by implementing class to return if the command can execute.
        /// <code> public override bool CanExecute(object parameter)
        /// {
        ///    //return whether command can or cannot execute
        /// }</code>
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>true if command is able to execute</returns>
        public abstract bool CanExecute(object parameter);

        /// <summary>
        /// Can be overridden by implementing class to execute the command.
        /// <code>public override void Execute(object parameter)
        /// {
        ///    //execute the command logic here
        /// }</code>
        /// </summary>
        /// <param name="parameter"></param>
        public abstract void Execute(object parameter);

        /// <summary>
        /// ICommand implementation that is set by user of this class.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raised when <see cref="RaiseCanExecuteChanged"/> is called.
        /// Encapsulates <see cref="OnCanExecuteChanged"/>.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCanExecuteChanged(EventArgs e)
        {
            // Derived classes that override this must call the base method, or subscribers are not
            // notified.
            CanExecuteChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Notifies any subscribers to <see cref="CanExecuteChanged"/> that
        /// there has been a change in whether the command can execute or not.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged(EventArgs.Empty);
        }
    }
}
