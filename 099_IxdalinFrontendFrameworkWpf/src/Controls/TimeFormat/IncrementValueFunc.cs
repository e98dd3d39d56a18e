namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
  /// <summary>
  /// Increments the specified value by the number of steps indicated via <paramref name="delta"/>.
  /// </summary>
  public delegate T IncrementValueFunc<T>(T baseValue, int delta);
}
