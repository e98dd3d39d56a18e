using System;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>A view that its view model can close (a dialog window).</summary>
    public interface IClosable
    {
        void Close();
    }

    /// <summary>A command that runs an action with the command parameter.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute((T)parameter);

        public void Execute(object parameter) => _execute((T)parameter);
    }

    public interface IAboutView
    {
    }

    public interface IAboutViewModel
    {
    }

    public interface IProjectView
    {
    }


    public interface IConfigureLibraryView
    {
    }

    public interface IBlockViewModel
    {
        Domain.BlockModel Block { get; }
        System.Windows.Media.Imaging.BitmapImage Preview { get; }
        void Load(Domain.BlockModel block);
    }
}

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>The Assign to panel and loop dialog.</summary>
    public interface ISelectPanelAndLoopView
    {
    }
}
