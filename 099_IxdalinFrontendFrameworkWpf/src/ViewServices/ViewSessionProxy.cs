/*
 * Stands in for a session that is created later on the dispatcher, so ViewService can return and
 * track a session immediately.
 */
using System;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    internal class ViewSessionProxy<T> : ViewSessionBase<T>
    {
        public override IViewArea ViewArea => realViewSession?.ViewArea;

        private ViewSessionBase<T> realViewSession;
        /// <summary>
        /// Holds a Close requested before Initialize; the default value means none was requested.
        /// </summary>
        private ViewReturnCode returnCodeSetWhileNotYetInitialized;

        public ViewSessionProxy(T viewModel)
            : base(viewModel)
        {
        }

        public override void Close(ViewReturnCode returnCode)
        {
            if (realViewSession != null)
            {
                realViewSession.Close(returnCode);
            }
            else
            {
                returnCodeSetWhileNotYetInitialized = returnCode;
            }
        }

        public override Window GetWindow()
        {
            return realViewSession?.GetWindow();
        }

        public void Initialize(ViewSessionBase<T> session)
        {
            if (realViewSession != null)
            {
                throw new InvalidOperationException($"{nameof(Initialize)} may only be called once.");
            }

            realViewSession = session;
            // Forwarding the real session's closed notification to this proxy's subscribers
            // reaches ViewService's cleanup and any ContinueOn callbacks.
            realViewSession.SubscribeOnClosed((model, code) => NotifyOnClosedSubscribers(code));

            // A pending close is replayed on the real session as soon as it is attached.
            if (returnCodeSetWhileNotYetInitialized != default(ViewReturnCode))
            {
                Close(returnCodeSetWhileNotYetInitialized);
            }
        }
    }
}
