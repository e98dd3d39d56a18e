/*
 * Lets a weak event wrapper unregister itself once its subscriber is gone.
 */
namespace Ixdalin.Utilities.WeakEventHandler
{
    internal interface ICleanableWeakEventHandler
    {
        bool CleanWeakReference();
    }
}
