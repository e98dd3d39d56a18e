using System;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.VideoSdkApi
{
  /// <summary>
  /// A process-wide singleton: the first construction registers itself, and any later construction
  /// throws.
  /// </summary>
  public class VideoApiExceptionRaiser
  {
    private static VideoApiExceptionRaiser me;
    private IExceptionRaiser imp;

    internal VideoApiExceptionRaiser(IExceptionRaiser imp)
    {
      ArgumentGuard.VerifyNullObject(imp, "exception raiser imp");
      if (me != null)
      {
        throw new InvalidOperationException("Second instance of the VideoApiExceptionRaiser is not allowed.");
      }
      this.imp = imp;
      me = this;
    }

    private void RaiseImp(Exception ex)
    {
      this.imp.Raise(ex);
    }

    public static void Raise(Exception ex)
    {
      // Before an instance exists, exceptions are dropped and the formatted message is discarded.
      if (me != null)
      {
        me.RaiseImp(ex);
      }
      else
      {
        string.Format("Would like to throw an exception: {0}", ex.Message);
      }
    }
  }
}
