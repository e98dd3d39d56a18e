using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
  /// <summary>
  /// Reflects when to visualize the time editors date picker.
  /// </summary>
  public enum TimeEditorCalendarDisplay
  {
    /// <summary>
    /// Never show the time editors date picker
    /// </summary>
    Never, 
    
    /// <summary>
    /// Show the time editors date picker when the date is selected
    /// </summary>
    DateSelected, 
    
    /// <summary>
    /// Show the time editors date picker when the day, month, year is selected
    /// </summary>
    DateTimeSelected
  }
}
