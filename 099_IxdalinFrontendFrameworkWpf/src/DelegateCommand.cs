using System;

namespace Ixdalin.Frontend.Framework.Wpf
{
    /// <summary>
    /// Command that runs a delegate. It can execute while it has permission and its canExecute
    /// delegate, if any, allows it; listeners learn of a change through RaiseCanExecuteChanged.
    /// </summary>
    public class DelegateCommand<T> : IDelegateCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;
        private bool hasPermission = true;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool HasPermission
        {
            get => hasPermission;
            set
            {
                if (hasPermission != value)
                {
                    hasPermission = value;
                    RaiseCanExecuteChanged();
                }
            }
        }

        public bool CanExecute(T parameter)
        {
            return HasPermission && (canExecute == null || canExecute(parameter));
        }

        public void Execute(T parameter)
        {
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool System.Windows.Input.ICommand.CanExecute(object parameter)
        {
            return CanExecute(ToT(parameter));
        }

        void System.Windows.Input.ICommand.Execute(object parameter)
        {
            Execute(ToT(parameter));
        }

        private static T ToT(object parameter)
        {
            return parameter == null ? default(T) : (T)parameter;
        }
    }

    /// <summary>
    /// Command without a parameter.
    /// </summary>
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(o => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }
    }
}
