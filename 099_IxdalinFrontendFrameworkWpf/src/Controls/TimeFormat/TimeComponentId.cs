namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
  /// <summary>
  /// Describes all possible elements of time formats.
  /// </summary>
  public enum TimeComponentId
  {
    /// <summary>
    /// None and Static name no date or time field; each of the others names one.
    /// </summary>
    None,
    Static,
    Year,
    Month,
    Day,
    Hour,
    Minute,
    Second,
    AmPm
  }
}
