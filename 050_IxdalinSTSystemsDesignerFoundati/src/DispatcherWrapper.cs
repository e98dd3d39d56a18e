/*
 * Runs actions synchronously on the dispatcher thread captured at construction, calling them
 * directly when already on that thread.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Threading;
using System.Windows.Threading;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class DispatcherWrapper : IDispatcherWrapper
    {
        private readonly Dispatcher _uiDispatcher;

        public DispatcherWrapper()
        {
            // CurrentDispatcher binds to the constructing thread, so the wrapper must be created
            // on the UI thread; created elsewhere, it targets that thread's own dispatcher.
            _uiDispatcher = Dispatcher.CurrentDispatcher;
        }

        public void InvokeInUIContext(Action action)
        {
            ArgumentChecker.ThrowIfNullFast( action );

            if ( Thread.CurrentThread != _uiDispatcher.Thread )
            {
                // Invoke blocks the caller until the action has run at Background priority.
                _uiDispatcher.Invoke( action, DispatcherPriority.Background );
            }
            else
            {
                action();
            }
        }
    }
}
