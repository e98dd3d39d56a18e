/*
 * Defines three named values: None, DisableControl and ReadOnlyControl.
 */
using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
  public enum PermissionEnforcementEnum
  {
    None,
    DisableControl,
    ReadOnlyControl
  }
}
