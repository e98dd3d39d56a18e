/*
 * Common base for sessions. It keeps the view model and the closed subscribers, and subclasses
 * call NotifyOnClosedSubscribers when their view goes away. Start does nothing and ViewArea is
 * null unless a subclass overrides them.
 */
using System;
using System.Windows;
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    internal abstract class ViewSessionBase<T> : IViewSession<T>, IWindowProvider
    {
        public T ViewModel { get; }

        public virtual IViewArea ViewArea => null;

        /// <summary>
        /// Exposes the typed view model through the untyped interface that ViewService searches.
        /// </summary>
        object IViewSession.ViewModel => ViewModel;

        private readonly SubscriberList<T, ViewReturnCode> onClosedSubscribers = new SubscriberList<T, ViewReturnCode>();

        protected ViewSessionBase(T viewModel)
        {
            this.ViewModel = viewModel;
        }

        public virtual void Start()
        {
        }

        public abstract void Close(ViewReturnCode returnCode);

        public ISubscription SubscribeOnClosed(Action<T, ViewReturnCode> callback)
        {
            return onClosedSubscribers.Subscribe(callback);
        }

        protected void NotifyOnClosedSubscribers(ViewReturnCode viewReturnCode)
        {
            onClosedSubscribers.Notify(ViewModel, viewReturnCode);
        }

        public abstract Window GetWindow();
    }
}
