using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// ICommand wrapping delegates that take the command parameter as T. A parameter of another
    /// type (or none) is passed as default(T).
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly Dispatcher _dispatcher;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute;
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Cast(parameter));
        }

        public void RaiseCanExecuteChanged()
        {
            if (_canExecute != null && CanExecuteChanged != null)
            {
                if (System.Threading.Thread.CurrentThread != _dispatcher.Thread)
                {
                    _dispatcher.Invoke(CanExecuteChanged, this, EventArgs.Empty);
                    return;
                }

                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        private static T Cast(object parameter)
        {
            return parameter is T value ? value : default(T);
        }
    }
}
