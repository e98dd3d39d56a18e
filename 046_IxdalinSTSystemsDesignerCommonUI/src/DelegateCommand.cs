/*
 * ICommand that wraps an action and an optional predicate and ignores the command parameter. The
 * dispatcher of the constructing thread is captured so that RaiseCanExecuteChanged can raise its
 * event on that thread.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private readonly Dispatcher _dispatcher;

        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute;
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always execute.
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            // Without a predicate CanExecute never changes, so no event is raised; the event is
            // also skipped when nobody is subscribed.
            if (_canExecute != null && CanExecuteChanged != null)
            {
                if (System.Threading.Thread.CurrentThread != _dispatcher.Thread)
                {
                    // Invoke blocks the calling thread until the handlers have run on the
                    // dispatcher thread.
                    _dispatcher.Invoke(CanExecuteChanged, this, EventArgs.Empty);
                    return;
                }

                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
