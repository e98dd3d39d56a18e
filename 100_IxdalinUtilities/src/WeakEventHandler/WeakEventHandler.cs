/*
 * Lets an event hold its subscriber weakly. The subscriber's method is rebound as an open delegate
 * that takes the subscriber as its first argument. The event source receives Invoke instead, whose
 * target is this wrapper, so the source holds no strong reference to the subscriber. After the
 * subscriber is collected, the unregister callback detaches the wrapper from the source, either on
 * the next event or during a manager sweep.
 */
using System;

namespace Ixdalin.Utilities.WeakEventHandler
{
    internal class WeakEventHandler<T, TEventArgs> : IWeakEventHandler<TEventArgs> where T : class where TEventArgs : EventArgs
    {
        private readonly WeakReference weakReference;

        private readonly OpenEventHandler openEventHandler;

        private readonly EventHandler<TEventArgs> eventHandler;

        private Action<EventHandler<TEventArgs>> unregisterCallback;

        public object Target => weakReference.Target;

        public System.Reflection.MethodInfo Method => openEventHandler.Method;

        public WeakEventHandler(EventHandler<TEventArgs> eventHandler, Action<EventHandler<TEventArgs>> unregisterCallback)
        {
            weakReference = new WeakReference(eventHandler.Target);
            // A null target yields an open instance delegate. eventHandler.Method must be an
            // instance method callable on T; otherwise CreateDelegate throws ArgumentException.
            openEventHandler = (OpenEventHandler)Delegate.CreateDelegate(typeof(OpenEventHandler), null, eventHandler.Method);
            this.eventHandler = Invoke;
            this.unregisterCallback = unregisterCallback;
            // Registering also makes the manager sweep its list for wrappers whose subscribers are
            // gone.
            WeakEventHandlerManager.AddWeakEventHandler(this);
        }

        public void Invoke(object sender, TEventArgs eventArgs)
        {
            var t = (T)weakReference.Target;
            if (t != null)
            {
                openEventHandler(t, sender, eventArgs);
            }
            else if (unregisterCallback != null)
            {
                // Clearing the callback after its single call keeps CleanWeakReference from
                // detaching the handler a second time.
                unregisterCallback(eventHandler);
                unregisterCallback = null;
                WeakEventHandlerManager.RemoveEventHandler(this);
            }
        }

        public EventHandler<TEventArgs> Handler => eventHandler;

        /// <summary>
        /// Returns true only on the call that unregisters, which tells the manager to drop this
        /// entry.
        /// </summary>
        public bool CleanWeakReference()
        {
            var t = (T)weakReference.Target;
            if (t == null && unregisterCallback != null)
            {
                unregisterCallback(eventHandler);
                unregisterCallback = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lets a wrapper be used wherever an EventHandler is expected, for example with += on the
        /// event.
        /// </summary>
        public static implicit operator EventHandler<TEventArgs>(WeakEventHandler<T, TEventArgs> weh)
        {
            return weh.eventHandler;
        }

        private delegate void OpenEventHandler(T @this, object sender, TEventArgs eventArgs);
    }
}
