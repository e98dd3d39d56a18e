using System.Windows.Input;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public interface IWindowsUniversalCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
