using System;

namespace Ixdalin.Frontend.Framework.Common
{
    /// <summary>
    /// Runs work on the GUI thread, either waiting for it or queueing it.
    /// </summary>
    public interface IGuiThreadDispatcher
    {
        T InvokeOnGuiThread<T>(Func<T> function, ThreadDispatcherPriority priority);

        void InvokeOnGuiThread(Action action, ThreadDispatcherPriority priority);

        void BeginInvokeOnGuiThread(Action action, ThreadDispatcherPriority priority);
    }
}
