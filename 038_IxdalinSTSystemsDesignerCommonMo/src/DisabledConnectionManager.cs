/*
 * Tracks nodes whose connection is marked disabled, keeping per node a handler set and two flags
 * in the node's property bag. Disable adds a handler, sets "ConnectionDisabled" and validates at
 * once. Enable removes a handler, clears the flags once no handlers remain, and clears that
 * handler's error. Connection change notifications for tree down interfaces, subscribed in the
 * constructor, revalidate the remote node. Validation sets "ConnectionWithErrors" from whether the
 * node has connected children, and has each handler register or unregister an error to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class DisabledConnectionManager : IDisabledConnectionManager, IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private readonly IModelHelper _modelHelper;
        private readonly HashSet<int> _interfacesCache;
        private readonly HashSet<IDisabledConnectionHandler> _handlersCache;

        public DisabledConnectionManager(IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController)
        {
            _modelHelper = modelHelper;
            _interfacesCache = new HashSet<int>();
            _handlersCache = new HashSet<IDisabledConnectionHandler>();

            // Subscribes once per distinct interface id across all products' tree down interfaces;
            // Distinct prevents a double subscription when several products share an id.
            _modelHelper.AllProducts.SelectMany(p => p.DownInterfaces.Where(i => i.IsTree)).Select(i => i.Id).Distinct().ForEach(i =>
                runtimeChangeController.SubscribeConnectionChanged(i, this));
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            var node = change.RemoteNode;
            var handlers = GetHandlersForDisabledConnections(node);
            // Revalidation needs three things: the interface id passed through Disable at least
            // once, at least one stored handler, and the disabled flag still set. A node that was
            // never disabled gets a fresh empty handler set, so it fails the count test.
            if (this._interfacesCache.Contains(change.Interface.Id) && handlers.Count > 0 &&
                node.PropertyBag.GetProperty<bool>("ConnectionDisabled"))
            {
                this.ValidateDisabledConnection(node, handlers.ToArray());
            }
        }

        public void Disable(Node node, InterfaceInfo interfaceInfo, IDisabledConnectionHandler handler)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            ArgumentChecker.ThrowIfNullFast(handler);

            this._interfacesCache.Add(interfaceInfo.Id);
            this._handlersCache.Add(handler);
            AddHandler(node, handler);
            // The flag must be set here, because ConnectionChanged checks it before it revalidates
            // later changes.
            node.PropertyBag.SetProperty("ConnectionDisabled", true);
            this.ValidateDisabledConnection(node, handler);
        }

        public void Enable(Node node, InterfaceInfo interfaceInfo, IDisabledConnectionHandler handler)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            ArgumentChecker.ThrowIfNullFast(handler);

            this._handlersCache.Add(handler);
            var handlers = RemoveHandler(node, handler);
            // Flags clear only when the last handler goes. If two handlers disabled the node and
            // one enables it, the node stays disabled.
            if (handlers.Count == 0)
            {
                node.PropertyBag.SetProperty("ConnectionDisabled", false);
                node.PropertyBag.SetProperty("ConnectionWithErrors", false);
            }

            // This runs even when other handlers remain, so only this handler's error is
            // withdrawn.
            handler.UnRegisterError(node);
        }

        private static HashSet<IDisabledConnectionHandler> AddHandler(Node node, IDisabledConnectionHandler handler)
        {
            var handlers = GetHandlersForDisabledConnections(node);
            handlers.Add(handler);
            // Writing the set back stores it on first use, when GetHandlersForDisabledConnections
            // returned a new, unattached set.
            node.PropertyBag.SetProperty("HandlersForDisabledConnection", handlers);
            return handlers;
        }

        private static HashSet<IDisabledConnectionHandler> RemoveHandler(Node node, IDisabledConnectionHandler handler)
        {
            var handlers = GetHandlersForDisabledConnections(node);
            handlers.Remove(handler);
            node.PropertyBag.SetProperty("HandlersForDisabledConnection", handlers);
            return handlers;
        }

        private static HashSet<IDisabledConnectionHandler> GetHandlersForDisabledConnections(Node node)
        {
            return node.PropertyBag.GetProperty<HashSet<IDisabledConnectionHandler>>("HandlersForDisabledConnection") ??
                   new HashSet<IDisabledConnectionHandler>();
        }

        private void ValidateDisabledConnection(Node node, params IDisabledConnectionHandler[] handlers)
        {
            // Any element after the first counts as a connected child. For example, a result of
            // two elements gives true, so the node is flagged with errors and every handler
            // registers one.
            var hasConnectedChildren = this._modelHelper.GetChildren(node, 1).Skip(1).Any();
            node.PropertyBag.SetProperty("ConnectionWithErrors", hasConnectedChildren);
            foreach (var handler in handlers)
            {
                if (hasConnectedChildren)
                {
                    handler.RegisterError(node);
                }
                else
                {
                    handler.UnRegisterError(node);
                }
            }
        }
    }
}
