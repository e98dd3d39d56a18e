using System;
using System.Collections.Generic;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// The global change controller.
    /// </summary>
    internal class RuntimeChangeController : IRuntimeChangeController, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver, IRuntimeChangeNodeObserver, IRuntimeChangeUndoObserver
    {
        /// <summary>
        /// Notifies the controller about a connection changed.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            // Changes raised during undo are neither recorded nor forwarded, so undo does not log
            // itself again.
            if (context.UndoOperation)
            {
                return;
            }

            // The change is recorded before subscribers are notified, even when none are
            // subscribed for this interface.
            context.Changes.Add(change);
            if (_connectionObservers.TryGetValue(change.Interface.Id, out HashSet<IRuntimeChangeConnectionObserver> observers))
            {
                // Subscribers must not subscribe or unsubscribe for the same key while being
                // notified, since the set is being enumerated.
                foreach (var subscriber in observers)
                {
                    subscriber.ConnectionChanged(change, context);
                }
            }
        }

        /// <summary>
        /// Notifies the controller about a property changed.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            if (context.UndoOperation)
            {
                return;
            }

            context.Changes.Add(change);

            // A change from null to null is recorded but not forwarded to subscribers.
            if (change.NewValue == null && change.OldValue == null)
            {
                return;
            }

            if (_propertyObservers.TryGetValue(change.PropertyId, out HashSet<IRuntimeChangePropertyObserver> observers))
            {
                foreach (var subscriber in observers)
                {
                    subscriber.PropertyChanged(change, context);
                }
            }
        }

        /// <summary>
        /// Notifies the controller about a undo.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="undo">Type of undo.</param>
        /// <param name="context">The search context.</param>
        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Undo notifications are matched on the exact runtime type of the change; base types
            // are not searched.
            if (_undoObservers.TryGetValue(change.GetType(), out HashSet<IRuntimeChangeUndoObserver> observers))
            {
                foreach (var subscriber in observers)
                {
                    subscriber.Undo(change, undo, context);
                }
            }
        }

        /// <summary>
        /// Notifies the controller about a node changed.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void NodeChanged(RuntimeChangeNode change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            if (context.UndoOperation)
            {
                return;
            }

            context.Changes.Add(change);
            // Node subscribers are keyed by the node's product id, not by node.
            if (_nodeObservers.TryGetValue(change.Node.ProductInfo.Id, out HashSet<IRuntimeChangeNodeObserver> observers))
            {
                foreach (var subscriber in observers)
                {
                    subscriber.NodeChanged(change, context);
                }
            }
        }

        /// <summary>
        /// Subscribes a connection changed.
        /// </summary>
        /// <param name="interfaceId">The interface id.</param>
        /// <param name="observer">The observer.</param>
        public void SubscribeConnectionChanged(int interfaceId, IRuntimeChangeConnectionObserver observer)
        {
            AddSubscriber(_connectionObservers, interfaceId, observer);
        }

        /// <summary>
        /// Unsubscribes a connection changed.
        /// </summary>
        /// <param name="interfaceId">The interface id.</param>
        /// <param name="observer">The observer.</param>
        public void UnsubscribeConnectionChanged(int interfaceId, IRuntimeChangeConnectionObserver observer)
        {
            RemoveSubscriber(_connectionObservers, interfaceId, observer);
        }

        /// <summary>
        /// Subscribes a property changed.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="observer">The observer.</param>
        public void SubscribePropertyChanged(string property, IRuntimeChangePropertyObserver observer)
        {
            AddSubscriber(_propertyObservers, property, observer);
        }

        /// <summary>
        /// Unsubscribes a property changed.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="observer">The observer.</param>
        public void UnsubscribePropertyChanged(string property, IRuntimeChangePropertyObserver observer)
        {
            RemoveSubscriber(_propertyObservers, property, observer);
        }

        /// <summary>
        /// Subscribes a node changed.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="observer">The observer.</param>
        public void SubscribeNodeChanged(int productId, IRuntimeChangeNodeObserver observer)
        {
            AddSubscriber(_nodeObservers, productId, observer);
        }

        /// <summary>
        /// Unsubscribes a node changed.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="observer">The observer.</param>
        public void UnsubscribeNodeChanged(int productId, IRuntimeChangeNodeObserver observer)
        {
            RemoveSubscriber(_nodeObservers, productId, observer);
        }

        /// <summary>
        /// Subscribes a undo.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        /// <param name="observer">The observer.</param>
        public void SubscribeUndo(Type changeType, IRuntimeChangeUndoObserver observer)
        {
            AddSubscriber(_undoObservers, changeType, observer);
        }

        /// <summary>
        /// Unsubscribes a undo.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        /// <param name="observer">The observer.</param>
        public void UnsubscribeUndo(Type changeType, IRuntimeChangeUndoObserver observer)
        {
            RemoveSubscriber(_undoObservers, changeType, observer);
        }

        private void AddSubscriber<TKey, TObserver>(Dictionary<TKey, HashSet<TObserver>> dictionary, TKey key, TObserver observer)
        {
            if (!dictionary.TryGetValue(key, out HashSet<TObserver> value))
            {
                value = new HashSet<TObserver>();
                dictionary[key] = value;
            }

            // Adding the same observer twice keeps one entry, so it is notified once.
            value.Add(observer);
        }

        private void RemoveSubscriber<TKey, TObserver>(Dictionary<TKey, HashSet<TObserver>> dictionary, TKey key, TObserver observer)
        {
            // Removing from an unknown key does nothing; emptied sets are kept in the dictionary.
            if (dictionary.TryGetValue(key, out HashSet<TObserver> value))
            {
                value.Remove(observer);
            }
        }

        private Dictionary<int, HashSet<IRuntimeChangeConnectionObserver>> _connectionObservers = new Dictionary<int, HashSet<IRuntimeChangeConnectionObserver>>();
        private Dictionary<string, HashSet<IRuntimeChangePropertyObserver>> _propertyObservers = new Dictionary<string, HashSet<IRuntimeChangePropertyObserver>>();
        private Dictionary<int, HashSet<IRuntimeChangeNodeObserver>> _nodeObservers = new Dictionary<int, HashSet<IRuntimeChangeNodeObserver>>();
        private Dictionary<Type, HashSet<IRuntimeChangeUndoObserver>> _undoObservers = new Dictionary<Type, HashSet<IRuntimeChangeUndoObserver>>();
    }
}
