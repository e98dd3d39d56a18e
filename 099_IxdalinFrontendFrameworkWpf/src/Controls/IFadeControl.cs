using System;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
  /// <summary>
  /// A control that handles removing itself after being faded out
  /// </summary>
  public interface IFadeControl
  {
    /// <summary>
    /// Fades out control and calls removeAction after finishing
    /// </summary>
    /// <param name="removeAction"></param>
    void FadeOutAndRemove(Action removeAction);
  }
}
