using System;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// Windows Universal Command implementation that is set by user of this class with generic <see cref="DelegateCommand{T}"/>.
    /// </summary>
    public class DelegateCommand<T> : WindowsUniversalCommand, IGenericCommand<T>
    {
        private readonly Func<T, bool> _canExecuteMethod;
        private readonly Action<T> _executeMethod;

        /// <summary>
        /// Constructor for delegate command with parameter.
        /// </summary>
        /// <param name="executeMethod">The delegate for execute.</param>
        /// <param name="canExecuteMethod">The delegate for can execute.</param>
        /// <returns>DelegateCommand.</returns>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Determines if a command is enabled or disabled.
        /// </summary>
        /// <param name="parameter">The parameter for the command. Will be derived upon calling.</param>
        /// <returns>Return true if the canexecute delegate method returns true or default is true.</returns>
        public override bool CanExecute(object parameter)
        {
            // A parameter that is not a T, including null when T is a reference type, enables the
            // command without calling the delegate.
            if (!(parameter is T))
            {
                return true;
            }

            return CanExecute((T)parameter);
        }

        /// <summary>
        /// Executes a given command.
        /// </summary>
        /// <param name="parameter">The parameter for the command. Will be derived upon calling.</param>
        public override void Execute(object parameter)
        {
            // Unlike CanExecute, this casts directly, so a parameter of the wrong type throws
            // InvalidCastException.
            Execute((T)parameter);
        }


        /// <inheritdoc/>
        public bool CanExecute(T parameter)
        {
            // With no canExecute delegate, the command is always enabled.
            return _canExecuteMethod == null || _canExecuteMethod(parameter);
        }


        /// <inheritdoc/>
        public void Execute(T parameter)
        {
            // With no execute delegate, executing does nothing.
            _executeMethod?.Invoke(parameter);
        }
    }
}
