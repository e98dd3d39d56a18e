using System;

namespace Ixdalin.VideoSdkApi
{
  /// <summary>
  /// Implementations are expected to rethrow, preserving the original stack trace.
  /// </summary>
  public interface IExceptionRaiser
  {
    /// <summary>
    /// Throw a catched exception again by using 'throw', so not the parameter 'ex' is thrown, but instead the original exception
    /// </summary>
    void Raise(Exception ex);
  }
}
