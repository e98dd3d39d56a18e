/*
 * Declares the contract through which one event data item is handed to a service for sending.
 */
namespace Ixdalin.Vms.Client.OpClient.DurableEventQueue
{
    public interface IEventManagerClientService
    {
        void SendEvent(EventData eventData);
    }
}
