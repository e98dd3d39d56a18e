using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
  /// <summary>
  /// Allows <see cref="VirtualizingItemsControl" /> to detach one item.
  /// </summary>
  public interface IVirtualizingDetachable
  {
    /// <summary>
    /// Detaches this instance.
    /// </summary>
    void Detach();
  }
}
