using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Utilities
{
    public static class TaskHelper
    {
        /// <summary>
        /// Helper function to handle Lib Events in asynchronous mode.
        /// Instead of subscribing to the events, starting the action, processing the event and unsubscribing...
        /// the method returns a <see cref="Task{TResult}"/>, which is only done when the returned event is fired.
        /// See the usage at the code below.
        /// Notice that it is possible to return events of different types (FileReceived event in the example)
        /// </summary>
        /// <typeparam name="T">Object whose events you want only subscribe once</typeparam>
        /// <typeparam name="TSuccess">Type of event arguments of the success event.</typeparam>
        /// <typeparam name="TResult">Type of the result returned by the task</typeparam>
        /// <param name="obj">LibObject with the events that need to be waited</param>
        /// <param name="subscribeSuccess">Method to subscribe the success event</param>
        /// <param name="processSuccess">Method to extract the result from TSuccess</param>
        /// <param name="unsubscribeSuccess">Method to unsubscribe success event</param>
        /// <param name="startAction">Method that fires the event (or events)</param>
        /// <param name="cancelAction">Action to call in case the token is cancelled</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <example>
        /// public async Task&lt;FileReceivedEventArgs&gt; StartDecoder()
        /// {
        ///     return await TaskHelper.WaitEventsAsync(    
        ///                 obj: _decoderApp,
        ///                 subscribeSuccess: (e, f) => e.FileReceived += f,
        ///                 processSuccess: x => x,
        ///                 unsubscribeSuccess: (e, f) => e.FileReceived -= f,
        ///                 startAction: e => e.Start(),
        ///                 cancelAction: e => e.Stop(),
        ///                 cancellationToken: CancellationToken.None);
        /// }
        /// </example>
        public static async Task<TResult> WaitEventsAsync<T, TSuccess, TResult>(
            T obj,
            Action<T, EventHandler<TSuccess>> subscribeSuccess,
            Func<TSuccess, TResult> processSuccess,
            Action<T, EventHandler<TSuccess>> unsubscribeSuccess,
            Action<T> startAction,
            Action<T> cancelAction,
            CancellationToken cancellationToken)
        {
            // The fail event is wired to no-op subscribe and unsubscribe actions, so only the
            // success event or cancellation can complete the task; bool is just a placeholder for
            // the unused fail argument type.
            return await WaitEventsAsync<T, TSuccess, bool, TResult>(obj, subscribeSuccess, (o, h) => { }, processSuccess, unsubscribeSuccess,
                (o, h) => { }, startAction, cancelAction, cancellationToken);
        }

        /// <summary>
        /// Helper function to handle Lib Events in asynchronous mode.
        /// Instead of subscribing to the events, starting the action, processing the event and unsubscribing...
        /// the method returns a <see cref="Task{TResult}"/>, which is only done when the returned event is fired.
        /// See the usage at the code below.
        /// Notice that it is possible to return events of different types (FileReceived event in the example)
        /// </summary>
        /// <typeparam name="T">Object whose events you want only subscribe once</typeparam>
        /// <typeparam name="TSuccess">Type of event arguments of the success event.</typeparam>
        /// <typeparam name="TFail">Type of event arguments of the fail event.</typeparam>
        /// <typeparam name="TResult">Type of the result returned by the task</typeparam>
        /// <param name="obj">LibObject with the events that need to be waited</param>
        /// <param name="subscribeSuccess">Method to subscribe the success event</param>
        /// <param name="subscribeFail">Method to subscribe the fail event</param>
        /// <param name="processSuccess">Method to extract the result from TSuccess</param>
        /// <param name="unsubscribeSuccess">Method to unsubscribe success event</param>
        /// <param name="unsubscribeFail">Method to unsubscribe fail event</param>
        /// <param name="startAction">Method that fires the event (or events)</param>
        /// <param name="cancelAction">Action to call in case the token is cancelled</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <example>
        /// public async Task&lt;FileReceivedEventArgs&gt; StartDecoder()
        /// {
        ///     return await TaskHelper.WaitEventsAsync(    
        ///                 obj: _decoderApp,
        ///                 subscribeSuccess: (e, f) => e.FileReceived += f,
        ///                 subscribeFail:    (e, f) => e.Failed += f,
        ///                 processSuccess: e => e,
        ///                 unsubscribeSuccess: (e, f) => e.FileReceived -= f,
        ///                 unsubscribeFail:    (e, f) => e.Failed -= f,
        ///                 startAction: e => e.Start(),
        ///                 cancelAction: e => e.Stop(),
        ///                 cancellationToken: CancellationToken.None);
        /// }
        /// </example>
        public static async Task<TResult> WaitEventsAsync<T, TSuccess, TFail, TResult>(
            T obj,
            Action<T, EventHandler<TSuccess>> subscribeSuccess,
            Action<T, EventHandler<TFail>> subscribeFail,
            Func<TSuccess, TResult> processSuccess,
            Action<T, EventHandler<TSuccess>> unsubscribeSuccess,
            Action<T, EventHandler<TFail>> unsubscribeFail,
            Action<T> startAction,
            Action<T> cancelAction,
            CancellationToken cancellationToken)
        {
            // The task completes at most once: every completion below uses a Try method, so a late
            // event, a second event or a cancellation racing an event is ignored instead of
            // throwing.
            var tcs = new TaskCompletionSource<TResult>();

            // Declared before the handlers so they can capture it; it stays null until both
            // subscriptions are made, so a handler fired during subscription skips unsubscribing.
            Action unsubscribeAction = null;

            cancellationToken.ThrowIfCancellationRequested();

            // When cancelled raise the event...
            CancellationTokenRegistration cancellationRegistration = cancellationToken.Register(() =>
            {
                // The cancel action runs on the thread that cancels the token, and before the task
                // is marked cancelled. A token that is already cancelled is rejected before
                // registering, so nothing is subscribed or started.
                cancelAction(obj);
                // Cancellation does not unsubscribe the handlers; they stay attached to obj until
                // the success or fail event fires.
                tcs.TrySetCanceled();
            });

            EventHandler<TSuccess> successHandler = (sender, e) =>
            {
                unsubscribeAction?.Invoke();
                // processSuccess runs on the thread raising the event; if it throws, the exception
                // goes to the event raiser and the task is never completed.
                tcs.TrySetResult(processSuccess(e));
            };

            EventHandler<TFail> failHandler = (sender, e) =>
            {
                unsubscribeAction?.Invoke();
                // The fail event arguments are dropped; callers only see an
                // InvalidOperationException with no details.
                tcs.TrySetException(new InvalidOperationException());
            };

            // Subscribing before startAction is what guarantees that an event raised synchronously
            // by the start action is not missed.
            subscribeSuccess(obj, successHandler);
            subscribeFail(obj, failHandler);

            // The unsubscription action is to be called inside the event handler (single call)
            unsubscribeAction = () =>
            {
                unsubscribeSuccess(obj, successHandler);
                unsubscribeFail(obj, failHandler);
            };

            // If startAction throws, the exception escapes before the try, so the registration is
            // not disposed and the handlers stay subscribed.
            startAction(obj);
            try
            {
                return await tcs.Task;
            }
            finally
            {
                // Disposing the registration stops a later cancellation from invoking cancelAction
                // after the task has already completed.
                cancellationRegistration.Dispose();
            }
        }

        /// <summary>
        /// Helper function to handle Lib Events in asynchronous mode.
        /// Instead of subscribing to the events, starting the action, processing the event and unsubscribing...
        /// the method returns a <see cref="Task{TResult}"/>, which is only done when the returned event is fired.
        /// 
        /// Cancellation token usage is intended for canceling the await task at the producing side of the task
        /// </summary>
        /// <typeparam name="T">Object whose events you want only subscribe once</typeparam>
        /// <param name="obj">LibObject with the events that need to be waited</param>
        /// <param name="subscribeSuccess">Method to subscribe the success event</param>
        /// <param name="unsubscribeSuccess">Method to unsubscribe success event</param>
        /// <param name="startAction">Method that fires the event (or events)</param>
        /// <param name="cancelAction">Action to call in case the token is cancelled</param>
        /// <param name="cancellationToken">Cancellation token</param>
        public static async Task<bool> WaitSimpleEventsAsync<T>(
            T obj,
            Action<T, EventHandler> subscribeSuccess,
            Action<T, EventHandler> unsubscribeSuccess,
            Action<T> startAction,
            Action<T> cancelAction,
            CancellationToken cancellationToken)
        {
            // Same pattern as WaitEventsAsync, for events with plain EventArgs; the result is
            // always true, because cancellation surfaces as an exception, not as false.
            var tcs = new TaskCompletionSource<bool>();

            Action unsubscribeAction = null;

            cancellationToken.ThrowIfCancellationRequested();

            // When cancelled raise the event...
            CancellationTokenRegistration cancellationRegistration = cancellationToken.Register(() =>
            {
                cancelAction(obj);
                // Like the generic version, cancellation leaves the success handler subscribed.
                tcs.TrySetCanceled();
            });

            EventHandler successHandler = (sender, e) =>
            {
                unsubscribeAction?.Invoke();
                tcs.TrySetResult(true);
            };

            // Subscribe before starting so a synchronously raised event still completes the task.
            subscribeSuccess(obj, successHandler);

            // The unsubscription action is to be called inside the event handler (single call)
            unsubscribeAction = () => { unsubscribeSuccess(obj, successHandler); };

            // An exception from startAction escapes before the registration can be disposed.
            startAction(obj);
            try
            {
                return await tcs.Task;
            }
            finally
            {
                cancellationRegistration.Dispose();
            }
        }
    }
}
