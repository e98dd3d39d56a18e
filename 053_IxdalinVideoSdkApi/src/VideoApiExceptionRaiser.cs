/*
 * Static hook for rethrowing exceptions caught in SDK callbacks. The internal constructor
 * registers the one allowed instance in a static field and throws InvalidOperationException on a
 * second construction. The static Raise then forwards each exception to that instance's
 * IExceptionRaiser.
 */
using System;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.VideoSdkApi
{
  public class VideoApiExceptionRaiser
  {
    private static VideoApiExceptionRaiser instance;
    private IExceptionRaiser imp;

    internal VideoApiExceptionRaiser(IExceptionRaiser imp)
    {
      ArgumentGuard.VerifyNullObject(imp, "exception raiser imp");
      if (instance != null)
      {
        throw new InvalidOperationException("Second instance of the VideoApiExceptionRaiser is not allowed.");
      }
      this.imp = imp;
      instance = this;
    }

    private void RaiseImp(Exception ex)
    {
      this.imp.Raise(ex);
    }

    public static void Raise(Exception ex)
    {
      if (instance != null)
      {
        instance.RaiseImp(ex);
      }
      else
      {
        string.Format("Would like to throw an exception: {0}", ex.Message);
      }
    }
  }
}
