/*
 * Defines five named values: None first, then Warning, Error, Success and Info.
 */
using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
  public enum CommonInfoCategory
  {
    None,
    Warning,
    Error,
    Success,
    Info
  }
}
