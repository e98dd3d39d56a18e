using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf
{
  /// <summary>
  /// Designates a linear position.
  /// </summary>
  public enum LinearPosition
  {
    /// <summary>
    /// First position.
    /// </summary>
    Front,

    /// <summary>
    /// Last position.
    /// </summary>
    Tail,
  }
}
