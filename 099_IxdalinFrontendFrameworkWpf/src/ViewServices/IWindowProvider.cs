using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// Provides a window.
  /// </summary>
  internal interface IWindowProvider
  {
    /// <summary>
    /// Gets the window.
    /// </summary>
    Window GetWindow();
  }
}
