using System;
using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf
{
  /// <summary>
  /// ViewModel should executed something after construction before the view is shown.
  /// </summary>
  public interface IInitializeViewModel
  {
    /// <summary>
    /// Gets or sets the handle of the owning window.
    /// </summary>
    IntPtr OwnerWindowHandle { get; set; }

    /// <summary>
    /// Method should be called after construction before the view is shown.
    /// </summary>
    void Initialize();
  }
}
