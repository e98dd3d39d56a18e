using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Ixdalin.Infrastructure.ArgumentGuard;

using JetBrains.Annotations;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Mediator is a class implementing the Mediator Design Pattern.
    /// <para></para>
    /// The pattern works by defining:<para/>
    /// * A <see cref="MediatorMessage"/> subclass <br/>
    /// * A class handling the message implementing <see cref="IMessageHandler{MediatorMessage}"/><para/>
    /// Instances of the latter class can simply <see cref="Subscribe(object)"/> at the mediator.
    /// <para></para>
    /// Whoever wants to send a message simply publishes a <see cref="MediatorMessage"/> 
    /// by calling <see cref="Publish{TMessage}(TMessage)"/>. Afterwards the system iterates all
    /// subscriptions and invokes the correct message handler.
    /// </summary>
    public class Mediator : IMediator{

        #region Fields
        /// <summary>
        /// The open generic definition of Subscribe&lt;TMessage&gt; is resolved once and closed per
        /// message type in Subscribe(object).
        /// </summary>
        private readonly MethodInfo genericSubscribeMessageHandlerMethod;
        private readonly Dictionary<Type, List<WeakDelegate>> events = new Dictionary<Type, List<WeakDelegate>>();

        #endregion
        #region Constructors

        public Mediator() {
            // Single requires exactly one generic method named "Subscribe" on the runtime type. A
            // derived class that adds another would make this constructor throw.
            this.genericSubscribeMessageHandlerMethod = this.GetType().GetRuntimeMethods().Single(m => m.IsGenericMethod && m.Name.Equals("Subscribe")).GetGenericMethodDefinition();
        }

        #endregion

        #region Implementation of IMediator
        /// <inheritdoc/>
        public ISubscription Subscribe(object instance) {
            ArgumentGuard.VerifyNullObject(instance, nameof(instance));

            // Every closed IMessageHandler<T> the instance implements is collected, so one
            // instance can receive several message types.
            Type[] messageHandlerTypes = instance.GetType()
                .GetTypeInfo()
                .ImplementedInterfaces.Where(i => i.GetTypeInfo().IsGenericType &&
                            i.GetGenericTypeDefinition() == typeof(IMessageHandler<>))
                .ToArray();

            if (!messageHandlerTypes.Any()) {
                // An object without any handler interface is rejected rather than silently
                // subscribed to nothing.
                throw new ArgumentException("Instance doesn't implement any message handler.", nameof(instance));
            }

            var subscriptions = new List<ISubscription>();

            foreach (Type messageHandlerType in messageHandlerTypes) {
                Type messageType = messageHandlerType.GenericTypeArguments[0];
                MethodInfo m = this.genericSubscribeMessageHandlerMethod.MakeGenericMethod(messageType);
                // Exceptions thrown inside the invoked method arrive wrapped in
                // TargetInvocationException.
                var subscription = (ISubscription)m.Invoke(this, new[] { instance });
                subscriptions.Add(subscription);
            }

            // The combined subscription removes every per-type subscription in one call.
            return new Subscription(() => {
                                        foreach (var subscription in subscriptions) {
                                            subscription.Unsubscribe();
                                        }
                                    });
        }

        /// <inheritdoc/>
        public ISubscription Subscribe<TMessage>(IMessageHandler<TMessage> instance) where TMessage : MediatorMessage {

            ArgumentGuard.VerifyNullObject(instance, nameof(instance));
            
            List<WeakDelegate> eventSubscriptions = GetEventSubscriptions<TMessage>();
            
            // Only a weak reference to the handler instance is stored. The caller must keep the
            // instance alive, or it stops receiving messages once it is collected.
            var newSubscriber = AddWeakDelegate(eventSubscriptions, new Action<TMessage>(instance.HandleMessage));

            // Removal is by Id on the captured list, so unsubscribing a second time finds nothing
            // and does nothing.
            return new Subscription(() => {
                                        RemoveWeakDelegate(eventSubscriptions, newSubscriber.Id);
                                    });
        }

        private List<WeakDelegate> GetEventSubscriptions<TMessage>() where TMessage : MediatorMessage {
            // The dictionary lock guards only the map. Each list is guarded by locking on the list
            // itself.
            lock (this.events) {
                List<WeakDelegate> eventSubscriptions;

                if (!this.events.TryGetValue(typeof(TMessage), out eventSubscriptions)) {
                    // Lists are never removed from the map, so the list captured by a subscription
                    // stays the one Publish reads.
                    this.events[typeof(TMessage)] = eventSubscriptions = new List<WeakDelegate>();
                }

                return eventSubscriptions;
            }
        }

        private void RemoveWeakDelegate(List<WeakDelegate> eventSubscriptions, Guid weakDelegateId) {
            lock (eventSubscriptions) {
                // Matching by Id rather than by target means the same instance subscribed twice
                // has two entries, removed separately.
                var weakDelegateToRemove = eventSubscriptions.FirstOrDefault(x => weakDelegateId == x.Id);
                if (weakDelegateToRemove != null) {
                    eventSubscriptions.Remove(weakDelegateToRemove);
                }
            }
        }
        
        private WeakDelegate AddWeakDelegate(List<WeakDelegate> eventSubscriptions, Delegate dlg)            
        {
            lock (eventSubscriptions) {
                var weakDelegate = new WeakDelegate(dlg);
                
                eventSubscriptions.Add(weakDelegate);

                return weakDelegate;
            }
        }

        /// <inheritdoc/>
        public void Publish<TMessage>(TMessage message) where TMessage : MediatorMessage {

            // Connect to events, collecting the delegates
            IEnumerable<Action<TMessage>> subscribers = GetAliveSubscribersAndCleanup<TMessage>();
            // Handlers run on a snapshot, outside any lock, so a handler may subscribe or
            // unsubscribe. An exception from one handler stops the remaining ones.
            foreach (Action<TMessage> eventInvoker in subscribers) {
                eventInvoker(message);
            }
        }

        /// <inheritdoc/>
        public void Publish<TMessage>(TMessage message, Action<Exception> exceptionHandler) where TMessage : MediatorMessage {

            // Connect to events, collecting the delegates
            IEnumerable<Action<TMessage>> subscribers = GetAliveSubscribersAndCleanup<TMessage>();
            foreach (Action<TMessage> eventInvoker in subscribers) {
                try {
                    eventInvoker(message);
                } catch (Exception ex) {
                    // Critical exceptions are rethrown. Any other exception goes to
                    // exceptionHandler, and the loop continues with the next subscriber.
                    if (ExceptionHandler.IsCritical(ex)) {
                        throw;
                    }
                    exceptionHandler(ex);
                }
            }
        }

        /// <summary>
        /// Collecting alive subscribers while performing cleanup of all subscribers object, whose subscribing object has been garbage collected already.
        /// </summary>
        /// <typeparam name="TMessage">The message type.</typeparam>
        /// <returns>A collection of handle message handlers.</returns>
        [NotNull]
        private IEnumerable<Action<TMessage>> GetAliveSubscribersAndCleanup<TMessage>() where TMessage : MediatorMessage {
            // The dictionary lock is released before the list lock is taken, so the two are never
            // held together here.
            List<WeakDelegate> eventSubscriptions = null;
            lock (this.events) {
                if (!this.events.TryGetValue(typeof(TMessage), out eventSubscriptions)) {
                    return new Action<TMessage>[0];
                }
            }

            
            var aliveSubscriptions = new List<Action<TMessage>>();

            lock (eventSubscriptions) {
                
                // Walking backwards keeps RemoveAt from shifting entries not yet visited. As a
                // result, subscribers are called newest first.
                for (int eventsCounter = eventSubscriptions.Count - 1; eventsCounter >= 0; eventsCounter--) {
                    
                    var weakDelegate = eventSubscriptions[eventsCounter];

                    if (!weakDelegate.IsTargetAlive) { // cleanup
                        
                        eventSubscriptions.RemoveAt(eventsCounter);
                        continue;
                    }

                    // The target is read again here. If it was collected after the check, the
                    // handler's "as" yields null and the call is skipped.
                    var action = weakDelegate.CreateHandler<TMessage>();
                    if (action != null) {
                        aliveSubscriptions.Add(action);
                    }
                }
            }

            return aliveSubscriptions;
        }
        #endregion

        /// <summary>
        /// A container, in which a subscriber is kept. 
        /// It is kept weak to ensure a low memory footprint and no memory leaks on subscriber side. 
        /// </summary>
        private class WeakDelegate
        {
            [NotNull]
            private readonly WeakReference weakReference;

            /// <summary>
            /// A fresh Guid per entry is what unsubscribe matches on.
            /// </summary>
            public Guid Id { get; }  = Guid.NewGuid();

            /// <summary>
            /// Initializes a new instance of the <see cref="WeakDelegate"/> class.
            /// </summary>
            /// <param name="delegate">The delegate.</param>
            public WeakDelegate(Delegate @delegate) {
                ArgumentGuard.VerifyNullObject(@delegate, nameof(@delegate));
                // Only the delegate's Target is kept, weakly. Dispatch always goes through
                // IMessageHandler<TMessage>.HandleMessage on that target. A delegate with a null
                // Target is never alive and is removed on the next publish.
                this.weakReference = new WeakReference(@delegate.Target);
            }

            /// <summary>
            /// Gets a value whether the target exists.
            /// </summary>
            /// <value> The value.</value>
            public bool IsTargetAlive => this.weakReference.Target != null;

            /// <summary>
            /// Creates a handler that delegates towards the weak reference. This way the weak reference gets locked only for a short period of time only to ensure a low memory footprint.
            /// </summary>
            /// <typeparam name="TMessage">The message type.</typeparam>
            /// <returns>The action.</returns>
            [CanBeNull]
            public Action<TMessage> CreateHandler<TMessage>() where TMessage : MediatorMessage {
                var target = this.weakReference.Target;
                // The closure holds the target strongly until the returned action is dropped. A
                // target that does not handle TMessage is skipped.
                return message => (target as IMessageHandler<TMessage>)?.HandleMessage(message);
            }
        }
    }
}
