using System;
using System.Reflection;

namespace Ixdalin.Utilities.WeakEventHandler
{
    /// <summary>
    /// Provides the extension methods <see cref="MakeWeak{TEventArgs}" /> and
    /// <see cref="ClearWeak{TEventArgs}" /> for event handlers to avoid memory leaks caused by
    /// event subscriptions.
    /// </summary>
    public static class EventHandlerUtils
    {
        /// <summary>
        /// Makes an event handler weak. Weak event handlers don't stop the garbage collector on
        /// collecting their sender. <code>EventHandlerUtils</code> preserves a weak reference to
        /// the event handler until the <code>unsubscribeAction</code> is executed.
        /// <para />
        /// This handles following semantic:
        /// \code
        ///  remoteEvent -> subscribe -> event handler -> holds reference to -> sender of handler ->
        ///  garbage collector is not possible
        ///  
        ///  remoteEvent -> subscribe -> weak event handler -> does not hold reference -> garbage
        ///  collector is possible
        /// \endcode
        /// \remarks Only supports instance methods without return value (other extensionMethods
        /// can easily be added).
        /// </summary>
        /// <typeparam name="TEventArgs"><code>EventArgs</code> type of the event.</typeparam>
        /// <param name="eventHandler">Event handler to make weak.</param>
        /// <param name="unsubscribeAction">
        /// Action that gets executed on garbage collection of the sender. In that action the
        /// subscriber should unsubscribe the weak event handler from the remote event.
        /// </param>
        /// <returns>Weak event handler.</returns>
        public static EventHandler<TEventArgs> MakeWeak<TEventArgs>(this EventHandler<TEventArgs> eventHandler, Action<EventHandler<TEventArgs>> unsubscribeAction) where TEventArgs : EventArgs
        {
            if (eventHandler == null)
            {
                throw new ArgumentNullException(nameof(eventHandler));
            }

            // A static method has no target instance for the weak wrapper to reference, so such
            // handlers are rejected.
            if (eventHandler.Method.IsStatic || eventHandler.Target == null)
            {
                throw new ArgumentException("Only instance methods are supported.", nameof(eventHandler));
            }

            // The wrapper type is closed over the method's declaring type, which is only known at
            // runtime. For a method inherited from a base class this is the base type, not the
            // type of Target.
            var wehType = typeof(WeakEventHandler<,>).MakeGenericType(eventHandler.Method.DeclaringType, typeof(TEventArgs));
            // The constructor signature must match exactly. If it does not, ctor is null and the
            // Invoke below throws. Exceptions from the constructor itself arrive wrapped in
            // TargetInvocationException.
            var ctor = wehType.GetConstructor(new[] { typeof(EventHandler<TEventArgs>), typeof(Action<EventHandler<TEventArgs>>) });
            var weh = (IWeakEventHandler<TEventArgs>)ctor.Invoke(new Object[] { eventHandler, unsubscribeAction });
            // Callers must subscribe and later unsubscribe this returned delegate, not the
            // original eventHandler.
            return weh.Handler;
        }

        /// <summary>
        /// Removes a weak event handler from the global <code>WeakEventHandlerManager</code>.
        /// </summary>
        /// <typeparam name="TEventArgs">Type of the event's arguments.</typeparam>
        /// <param name="eventHandler">Event handler to clear.</param>
        /// <returns>The weak event handler.</returns>
        public static EventHandler<TEventArgs> ClearWeak<TEventArgs>(this EventHandler<TEventArgs> eventHandler) where TEventArgs : EventArgs
        {
            if (eventHandler == null)
            {
                throw new ArgumentNullException(nameof(eventHandler));
            }

            if (eventHandler.Method.IsStatic || eventHandler.Target == null)
            {
                throw new ArgumentException("Only instance methods are supported.", nameof(eventHandler));
            }

            // The same checks as in MakeWeak run first, so a handler that could never have been
            // made weak is rejected before the lookup.
            return WeakEventHandlerManager.GetAndRemoveWeakEventHandler(eventHandler);
        }
    }
}
