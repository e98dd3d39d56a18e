/*
 * Adapts a pair of delegates to a command. Both execution and the availability check ignore the
 * parameter. Listeners hear of changed availability only when RaiseCanExecuteChanged is called.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class ModelCommand : IModelCommand
    {
        private Action _execute;
        private Func<bool> _canExecute;

        public ModelCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // The delegate is evaluated on each call, not cached.
            return _canExecute.Invoke();
        }

        public void Execute(object parameter)
        {
            _execute.Invoke();
        }

        public void RaiseCanExecuteChanged()
        {
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
