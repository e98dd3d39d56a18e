/*
 * Wraps an action and an optional enabling check as a WPF ICommand. It can raise CanExecuteChanged
 * on the thread whose dispatcher was current when the command was constructed.
 */
using System;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// DelegateCommand, A typical implementation of ICommand interface
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private readonly Dispatcher _dispatcher;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute;
            // This captures the constructing thread's dispatcher, which RaiseCanExecuteChanged
            // later marshals to.
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // When no check is supplied, the command is always enabled.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            // Without a check the result can't change, so no event is raised.
            if (_canExecute != null && CanExecuteChanged != null)
            {
                if (Thread.CurrentThread != _dispatcher.Thread)
                {
                    // Invoke is synchronous, so the calling thread blocks until the handlers
                    // finish on the dispatcher thread.
                    _dispatcher.Invoke(CanExecuteChanged, this, EventArgs.Empty);
                }
                else
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
