/*
 * Wraps an unsubscribe action in a handle that Unsubscribe or Dispose ends.
 */
using System;

namespace Ixdalin.Utilities
{
    public class Subscription : ISubscription, IDisposable
    {
        private Action unsubscribeAction;

        public Subscription(Action unsubscribeAction)
        {
            this.unsubscribeAction = unsubscribeAction;
        }

        public Subscription(IDisposable subscription)
        {
            // Disposing this handle disposes the wrapped subscription.
            this.unsubscribeAction = subscription.Dispose;
        }

        /// <summary>
        /// Unsubscribs this instance.
        /// </summary>
        public void Unsubscribe()
        {
            if (this.unsubscribeAction != null)
            {
                this.unsubscribeAction();
                // Clearing the action after it runs makes later Unsubscribe or Dispose calls do
                // nothing, so it runs at most once.
                this.unsubscribeAction = null;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unsubscribe();
            }
        }
    }
}
