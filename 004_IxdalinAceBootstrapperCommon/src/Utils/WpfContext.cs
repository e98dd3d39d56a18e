using System;
using System.Windows.Threading;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    /// <summary>
    /// Avoiding ThreadAffinity
    /// </summary>
    public sealed class WpfContext
    {
        /// <summary>
        /// True when the caller runs on the dispatcher's thread and can touch its objects directly.
        /// </summary>
        public bool HasAccess()
        {
            // check if we need to switch threads to access this member.
            return _dispatcher.Thread == System.Threading.Thread.CurrentThread;
        }

        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Binds to the dispatcher of the constructing thread, so this must be created on the
        /// user-interface thread.
        /// </summary>
        public WpfContext() : this(Dispatcher.CurrentDispatcher)
        {
        }
        /// <exception cref="ArgumentNullException"></exception>
        public WpfContext(Dispatcher dispatcher)
        {
            // check to see if the dispatcher is null
            if (dispatcher == null)
            {
                // throw an exception if the dispatcher is null.
                throw new ArgumentNullException("dispatcher");
            }
            // define the dispatcher field.
            _dispatcher = dispatcher;
        }
        /// <summary>
        /// Blocks until the action has run on the dispatcher thread.
        /// </summary>
        public void Invoke(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // invoke Invoke method of the Dispatcher.
            _dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action and returns at once; exceptions from it surface on the dispatcher
        /// thread, not here.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // invoke BeginInvoke method of the Dispatcher.
            _dispatcher.BeginInvoke(action);
        }
    }
}
