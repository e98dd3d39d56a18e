/*
 * An ICommand whose CanExecuteChanged the model can raise on demand.
 */
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IModelCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
