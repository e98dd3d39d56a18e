/*
 * Declares a controller that implements all four change-observer interfaces and lets other
 * observers subscribe or unsubscribe under a key. Connection observers are keyed by an int
 * interfaceId, property observers by a string property, node observers by an int productId, and
 * undo observers by a change Type. Each unsubscribe call takes the same key and observer as its
 * matching subscribe call.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    public interface IRuntimeChangeController : IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver, IRuntimeChangeNodeObserver, IRuntimeChangeUndoObserver
    {
        void SubscribeConnectionChanged(int interfaceId, IRuntimeChangeConnectionObserver observer);

        void UnsubscribeConnectionChanged(int interfaceId, IRuntimeChangeConnectionObserver observer);

        void SubscribePropertyChanged(string property, IRuntimeChangePropertyObserver observer);

        void UnsubscribePropertyChanged(string property, IRuntimeChangePropertyObserver observer);

        void SubscribeNodeChanged(int productId, IRuntimeChangeNodeObserver observer);

        void UnsubscribeNodeChanged(int productId, IRuntimeChangeNodeObserver observer);

        void SubscribeUndo(Type changeType, IRuntimeChangeUndoObserver observer);

        void UnsubscribeUndo(Type changeType, IRuntimeChangeUndoObserver observer);
    }
}
