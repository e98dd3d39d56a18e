using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
  /// <summary>
  /// One piece of a time format, tied to a single time component.
  /// </summary>
  public interface ITimeFormatToken
  {
    /// <summary>
    /// Returns the id of the time component (e.g. Year) that this token deals with.
    /// </summary>
    TimeComponentId Component { get; }
  }
}
