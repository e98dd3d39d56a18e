using System.Diagnostics.Contracts;
using System.Globalization;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
  /// <summary>
  /// Interprets the specified <paramref name="input"/> and tries to store it as new
  /// value for the component. Returns the new complete value with the new date
  /// component values written to it.
  /// 
  /// The passed <paramref name="baseValue"/> is assumed the be the current value,
  /// on which the the function will try to modify its own date component to the
  /// new value, return the modified result.
  /// 
  /// The <paramref name="formatInfo"/> determines the precise interpretation of the
  /// input text. It determines e.g. the correct default values if the specified input
  /// is only partial.
  /// </summary>
  public delegate T ApplyValueFunc<T>(T baseValue, string input, DateTimeFormatInfo formatInfo);
}
