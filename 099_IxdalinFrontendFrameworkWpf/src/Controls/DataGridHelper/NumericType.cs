/*
 * Defines two named values, AnInteger and AnDouble, in that order.
 */
#region Using Directives

using System.Diagnostics.Contracts;

#endregion

namespace Ixdalin.Frontend.Framework.Wpf.Controls.DataGridHelper
{
  public enum NumericType
  {
    AnInteger,
    AnDouble
  }
}
