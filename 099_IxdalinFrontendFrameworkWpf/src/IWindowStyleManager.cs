using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf
{
  /// <summary>
  /// Applies the window style to a control.
  /// </summary>
  public interface IWindowStyleManager
  {
    /// <summary>
    /// Applies the style to the specified <paramref name="control"/>.
    /// </summary>
    /// <param name="control">The control to style.</param>
    void ApplyStyleTo(Control control);
  }
}
