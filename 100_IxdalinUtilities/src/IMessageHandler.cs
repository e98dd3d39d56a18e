/*
 * Handles one message type. It is contravariant, so a handler for a base message type accepts
 * derived messages.
 */
namespace Ixdalin.Utilities
{
    public interface IMessageHandler<in TMessage> where TMessage : MediatorMessage
    {
        void HandleMessage(TMessage message);
    }
}
