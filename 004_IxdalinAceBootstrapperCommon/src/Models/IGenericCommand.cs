namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public interface IGenericCommand<T> : IWindowsUniversalCommand
    {
        bool CanExecute(T parameter);

        void Execute(T parameter);
    }
}
