using System;
using System.Windows.Threading;

namespace Ixdalin.Frontend.Framework.Wpf.Misc
{
    /// <summary>
    /// Service that allows to invoke the dispatcher on the UI thread.
    /// </summary>
    public class GuiThreadDispatcher : Common.IGuiThreadDispatcher
    {
        /// <summary>
        /// Stays null until Init runs; every invoke before then does nothing and returns without
        /// error.
        /// </summary>
        private Dispatcher uiDispatcher;

        /// <summary>
        /// Activates dispatcher for current ui thread. Calls to InvokeOnGuiThread are dispatched to this thread.
        /// </summary>
        public void Init()
        {
            // Must be called on the interface thread, since CurrentDispatcher belongs to whichever
            // thread calls it.
            uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Gets or sets if dispatcher should ignore exceptions thrown while executing the actions.
        /// </summary>
        public bool IgnoreExceptions { get; set; }

        /// <summary>
        /// Execute a function on the GUI thread.
        /// </summary>
        /// <typeparam name="T">Result of the function call.</typeparam>
        /// <param name="function">Function that will be executed.</param>
        /// <param name="priority">Priority of execution.</param>
        /// <returns>Result of the function call.</returns>
        public T InvokeOnGuiThread<T>(Func<T> function, Common.ThreadDispatcherPriority priority)
        {
            // Left as the default of T when the dispatcher is not yet set or an ignored exception
            // stops the function.
            T retval = default;

            // Invoke blocks until the function has run, so retval is assigned before it is
            // returned.
            InvokeOnGuiThread(() => retval = function(), priority);

            return retval;
        }

        /// <summary>
        /// Executes an action on the GUI thread.
        /// </summary>
        /// <param name="action">Action that will be executed.</param>
        /// <param name="priority">Priority of execution.</param>
        public void InvokeOnGuiThread(Action action, Common.ThreadDispatcherPriority priority)
        {
            try
            {
                // Runs synchronously; exceptions from the action come back to this caller and are
                // swallowed only when IgnoreExceptions is set and the exception is not critical.
                uiDispatcher?.Invoke(action, ConvertPriority(priority));
            }
            catch (Exception ex) when (IgnoreExceptions && !Ixdalin.Utilities.ExceptionHandler.IsCritical(ex))
            {
                Logger.Error("Invoke error ignored at\r\n" + Environment.StackTrace, ex);
            }
        }

        /// <summary>
        /// Executes an action on the GUI thread.
        /// The method returns without waiting for the action to finish.
        /// </summary>
        /// <param name="action">Action that will be executed.</param>
        /// <param name="priority">Priority of execution.</param>
        public void BeginInvokeOnGuiThread(Action action, Common.ThreadDispatcherPriority priority)
        {
            try
            {
                // Returns at once; this catch sees only failures to queue the action, not
                // exceptions the action throws later on the interface thread.
                uiDispatcher?.BeginInvoke(action, ConvertPriority(priority));
            }
            catch (Exception ex) when (IgnoreExceptions && !Ixdalin.Utilities.ExceptionHandler.IsCritical(ex))
            {
                Logger.Error("BeginInvoke error ignored at\r\n" + Environment.StackTrace, ex);
            }
        }

        /// <summary>
        /// Maps each value one to one onto the WPF priority of the same name; an unknown value
        /// throws instead of choosing a default.
        /// </summary>
        private DispatcherPriority ConvertPriority(Common.ThreadDispatcherPriority priority)
        {
            switch (priority)
            {
                case Common.ThreadDispatcherPriority.Inactive:
                    return DispatcherPriority.Inactive;
                case Common.ThreadDispatcherPriority.SystemIdle:
                    return DispatcherPriority.SystemIdle;
                case Common.ThreadDispatcherPriority.ApplicationIdle:
                    return DispatcherPriority.ApplicationIdle;
                case Common.ThreadDispatcherPriority.ContextIdle:
                    return DispatcherPriority.ContextIdle;
                case Common.ThreadDispatcherPriority.Background:
                    return DispatcherPriority.Background;
                case Common.ThreadDispatcherPriority.Input:
                    return DispatcherPriority.Input;
                case Common.ThreadDispatcherPriority.Loaded:
                    return DispatcherPriority.Loaded;
                case Common.ThreadDispatcherPriority.Render:
                    return DispatcherPriority.Render;
                case Common.ThreadDispatcherPriority.DataBind:
                    return DispatcherPriority.DataBind;
                case Common.ThreadDispatcherPriority.Normal:
                    return DispatcherPriority.Normal;
                case Common.ThreadDispatcherPriority.Send:
                    return DispatcherPriority.Send;
                default:
                    throw new ArgumentOutOfRangeException(nameof(priority), priority, null);
            }
        }

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(GuiThreadDispatcher));
    }
}
