/*
 * Opens views for view models and tracks them until they close. BeginShow resolves or takes the
 * view model and completes the parameters. It registers a proxy session at once and posts the real
 * session's creation and start to the dispatcher, so it returns before any view exists. The
 * proxy's closed notification removes it from the tracking list. The extension methods wrap the
 * service in ViewServiceWithParametersDecorator, whose defaults are merged into every BeginShow,
 * or attach closed callbacks filtered by return code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public class ViewService : IViewService
    {
        private readonly IViewModelResolver viewModelResolver;
        private readonly IViewSessionFactory viewSessionFactory;
        /// <summary>
        /// Schedules the deferred part of BeginShow. The public constructor posts it asynchronously
        /// to the application's dispatcher; the internal constructor lets callers supply another
        /// scheduler.
        /// </summary>
        private readonly Action<Action> beginInvokeAction;

        public ViewService(IViewModelResolver viewModelResolver) : this(viewModelResolver, new ViewSessionFactory(), a => Application.Current.Dispatcher.BeginInvoke(a))
        {
        }

        /// <summary>
        /// Holds one proxy per shown view. TryFindSession matches entries by reference to the view
        /// model.
        /// </summary>
        private readonly IList<IViewSession> activeSessions = new List<IViewSession>();
        // this is used to merge resources into the area control.
        private readonly IList<ResourceDictionary> resourceDictionaries = new List<ResourceDictionary>();

        internal ViewService(IViewModelResolver viewModelResolver, IViewSessionFactory viewSessionFactory, Action<Action> beginInvokeAction)
        {
            this.viewModelResolver = viewModelResolver;
            this.viewSessionFactory = viewSessionFactory;
            this.beginInvokeAction = beginInvokeAction;
        }

        public IViewSession<T> BeginShow<T>(ShowViewParameters parameters = null, string viewModelId = null)
        {
            // Resolution happens synchronously on the calling thread; only session creation is
            // deferred.
            var viewModel = viewModelResolver.Resolve<T>(viewModelId);
            return BeginShow(viewModel, parameters);
        }

        public IViewSession<T> BeginShow<T>(T viewModel, ShowViewParameters parameters = null)
        {
            parameters = parameters ?? new ShowViewParameters();
            // The caller's parameters object is modified in place. Any Resources it carried are
            // replaced by this service's list, which later AddResources calls still extend.
            parameters.Resources = resourceDictionaries;
            // InitializeAction runs synchronously, before the session or view exists.
            parameters.InitializeAction?.Invoke(viewModel);

            var sessionProxy = new ViewSessionProxy<T>(viewModel);
            sessionProxy.SubscribeOnClosed(OnSessionClosed);
            // Registering before the deferred action runs lets TryFindSession and Close find the
            // session immediately. A Close in that gap is held by the proxy until Initialize.
            activeSessions.Add(sessionProxy);
            beginInvokeAction(() =>
            {
                // The factory picks a window or area session. Initialize attaches it to the proxy
                // before OnBeforeShow and Start, so the view model is notified just before the
                // view is shown.
                var viewSession = viewSessionFactory.CreateViewSession(viewModel, parameters, this);
                sessionProxy.Initialize(viewSession);
                (viewModel as IViewServiceAwareViewModel)?.OnBeforeShow();
                viewSession.Start();
            });

            // The proxy is returned so callers can chain ContinueOn callbacks before the view
            // appears.
            return sessionProxy;
        }

        public IViewSession TryFindSession(object viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            // If the same view model is shown twice, the first registered session is found.
            return activeSessions.FirstOrDefault(s => s.ViewModel == viewModel);
        }

        public void Close(object viewModel, ViewReturnCode returnCode)
        {
            var viewSession = TryFindSession(viewModel);
            viewSession?.Close(returnCode);
        }

        /// <summary>
        /// Returns this so calls chain. The list is handed to every later BeginShow as its
        /// Resources.
        /// </summary>
        public ViewService AddResources(ResourceDictionary resourceDictionary)
        {
            resourceDictionaries.Add(resourceDictionary);
            return this;
        }

        /// <summary>
        /// Subscribed to each proxy. Removes the first session tracked for the closing view model.
        /// </summary>
        private void OnSessionClosed<T>(T viewModel, ViewReturnCode returnCode)
        {
            var viewSession = TryFindSession(viewModel);
            activeSessions.Remove(viewSession);
        }
    }

    public static class ViewServiceExtensions
    {
        /// <summary>
        /// Wraps the typed initializer to fit InitializeAction, which receives the view model as
        /// object. The cast assumes the resolved view model is a T.
        /// </summary>
        public static IViewSession<T> BeginShow<T>(this IViewService viewService, Action<T> initializeAction, string viewModelId = null)
        {
            ArgumentGuard.VerifyNullObject(viewService, nameof(viewService));
            var showViewParameters = new ShowViewParameters
            {
                InitializeAction = x => initializeAction((T) x)
            };

            return viewService.BeginShow<T>(showViewParameters, viewModelId);
        }

        public static void Close(this IViewService viewService, object viewModel)
        {
            ArgumentGuard.VerifyNullObject(viewService, nameof(viewService));
            viewService.Close(viewModel, ViewReturnCode.Close);
        }

        public static IViewServiceWithParameters ComingFrom(this IViewService viewService, object originator)
        {
            return WithModifiedDefaultParameters(viewService, p => p.Originator = originator);
        }

        public static IViewServiceWithParameters InArea(this IViewService viewService, AreaId areaId)
        {
            return WithModifiedDefaultParameters(viewService, p => p.DestinationAreaId = areaId);
        }

        /// <summary>
        /// The actual area is resolved later by the session factory from the originator's own
        /// session.
        /// </summary>
        public static IViewServiceWithParameters InSameAreaAs(this IViewService viewService, object viewModel)
        {
            return WithModifiedDefaultParameters(viewService, p =>
            {
                p.Originator = viewModel;
                p.DestinationAreaId = AreaId.SameAsOriginator;
            });
        }

        public static IViewServiceWithParameters WithShowEffect(this IViewService viewService, object showEffect)
        {
            return WithModifiedDefaultParameters(viewService, p => p.ShowViewEffect = showEffect);
        }

        public static IViewServiceWithParameters WithHideEffect(this IViewService viewService, object hideEffect)
        {
            return WithModifiedDefaultParameters(viewService, p => p.HideViewEffect = hideEffect);
        }

        public static IViewServiceWithParameters WithNotClosingEmptyArea(this IViewService viewService)
        {
            return WithModifiedDefaultParameters(viewService, p => p.DoNotCloseEmptyArea = true);
        }

        public static IViewSession<T> ContinueOnClosed<T>(this IViewSession<T> viewSession, Action<T, ViewReturnCode> callback)
        {
            ArgumentGuard.VerifyNullObject(viewSession, nameof(viewSession));
            viewSession.SubscribeOnClosed(callback);
            return viewSession;
        }

        public static IViewSession<T> ContinueOnOk<T>(this IViewSession<T> viewSession, Action<T> callback)
        {
            ArgumentGuard.VerifyNullObject(viewSession, nameof(viewSession));
            viewSession.SubscribeOnClosed((viewModel, returnCode) =>
            {
                if (returnCode == ViewReturnCode.Ok)
                {
                    callback(viewModel);
                }
            });
            return viewSession;
        }

        public static IViewSession<T> ContinueOnCancel<T>(this IViewSession<T> viewSession, Action<T> callback)
        {
            ArgumentGuard.VerifyNullObject(viewSession, nameof(viewSession));
            viewSession.SubscribeOnClosed((viewModel, returnCode) =>
            {
                if (returnCode == ViewReturnCode.Cancel)
                {
                    callback(viewModel);
                }
            });
            return viewSession;
        }

        /// <summary>
        /// An existing IViewServiceWithParameters is modified in place rather than wrapped again,
        /// so chained calls such as InArea(id).WithShowEffect(e) accumulate on one decorator. A
        /// plain service gets a fresh decorator on each call.
        /// </summary>
        private static IViewServiceWithParameters WithModifiedDefaultParameters(this IViewService viewService, Action<ShowViewParameters> modification)
        {
            ArgumentGuard.VerifyNullObject(viewService, nameof(viewService));
            var viewServiceWithParameters = viewService as IViewServiceWithParameters ?? new ViewServiceWithParametersDecorator(viewService);
            modification?.Invoke(viewServiceWithParameters.DefaultParameters);
            return viewServiceWithParameters;
        }
    }

    public class ViewServiceWithParametersDecorator : IViewServiceWithParameters
    {
        private readonly IViewService viewService;

        public ShowViewParameters DefaultParameters
        {
            get { return defaultParameters; }
            // A null assignment is replaced by empty parameters, so BeginShow always has defaults
            // to merge.
            set { defaultParameters = value ?? new ShowViewParameters(); }
        }
        private ShowViewParameters defaultParameters = new ShowViewParameters();

        public ViewServiceWithParametersDecorator(IViewService viewService)
        {
            this.viewService = viewService;
        }

        public IViewSession<T> BeginShow<T>(ShowViewParameters parameters = null, string viewModelId = null)
        {
            // Caller and default parameters are combined by
            // ShowViewParameters.GetEffectiveParameters before the call is passed on.
            var effectiveParameters = ShowViewParameters.GetEffectiveParameters(parameters, DefaultParameters);
            return viewService.BeginShow<T>(effectiveParameters, viewModelId);
        }

        public IViewSession<T> BeginShow<T>(T viewModel, ShowViewParameters parameters = null)
        {
            var effectiveParameters = ShowViewParameters.GetEffectiveParameters(parameters, DefaultParameters);
            return viewService.BeginShow(viewModel, effectiveParameters);
        }

        /// <summary>
        /// Lookups and closing go straight to the wrapped service, which owns the session list.
        /// </summary>
        public IViewSession TryFindSession(object viewModel)
        {
            return viewService.TryFindSession(viewModel);
        }

        public void Close(object viewModel, ViewReturnCode returnCode)
        {
            viewService.Close(viewModel, returnCode);
        }
    }
}
