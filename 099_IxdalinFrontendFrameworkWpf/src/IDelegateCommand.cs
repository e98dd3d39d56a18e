using System.Diagnostics.Contracts;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf
{
  /// <summary>
  /// An ICommand that also carries a settable HasPermission flag.
  /// </summary>
  public interface IDelegateCommand : ICommand
  {
    /// <summary>
    /// Flag signaling whether the tooltip message should be used to explain to the user why the command cannot be executed.
    /// </summary>
    bool HasPermission { get; set; }

    /// <summary>
    /// Raises CanExecuteChanged, so that bound controls ask CanExecute again.
    /// </summary>
    void RaiseCanExecuteChanged();
  }
}
