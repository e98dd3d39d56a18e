using System;
using System.Windows.Input;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// This ICommand implementation shall be utilized by bootstrapper UI
    /// </summary>
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// Constructor for delegate command. This delegate command will always return true for CanExecute.
        /// </summary>
        /// <param name="execute">Action that is invoked when the command is triggered</param>
        public DelegateCommand(Action execute) : this(execute, () => true)
        {
        }

        /// <summary>
        /// Constructor for delegate command. Delegate command wil be enabled and disabled based on the canexecute delegate that is passed in
        /// </summary>
        /// <param name="execute">>Action that is invoked when the command is triggered</param>
        /// <param name="canExecute">Method that can be invoked to determine whether the action should be enabled or disabled.</param>
        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(data => execute(), data => canExecute())
        {
        }

        /// <summary>
        /// Constructor for delegate command. Delegate command wil be enabled and disabled based on the canexecute delegate that is passed in
        /// </summary>
        /// <param name="execute">>Action that is invoked when the command is triggered and passed in data</param>
        /// <param name="canExecute">Method that can be invoked to determine whether the action should be enabled or disabled.</param>
        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            // Neither delegate is checked for null here; a null one fails only when CanExecute or
            // Execute is called.
            _execute = execute;
            _canExecute = canExecute;
        }

        private readonly Func<object, bool> _canExecute;
        private readonly Action<object> _execute;

        /// <summary>
        /// ICommand implementation that is set by user of this class.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Determines if a command is enabled or disabled.
        /// </summary>
        /// <param name="parameter">The parameter for the command. Will be null in most cases</param>
        /// <returns>Return true if the canexecute delegate method returns true</returns>
        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        /// <summary>
        /// Executes a given command
        /// </summary>
        /// <param name="parameter">The parameter for the command. Will be null in most cases</param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// This method needs to be called to manually call the RaiseCanExecuteChanged event handler on the ui that is subscribed. 
        /// This method is used extensively in the ui within the CanExecute method of the view model of the ui
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
