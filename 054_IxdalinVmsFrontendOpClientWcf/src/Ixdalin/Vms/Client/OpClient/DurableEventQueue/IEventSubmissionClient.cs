using System.Threading.Tasks;

namespace Ixdalin.Vms.Client.OpClient.DurableEventQueue
{
    /// <summary>
    /// Telegram client for durable events
    /// </summary>
    public interface IEventSubmissionClient
    {
        /// <summary>
        /// Sends the event
        /// </summary>
        /// <param name="eventData">body of the event</param>
        void SendEvent(EventData eventData);

        /// <summary>
        /// Sends the event asychronously
        /// </summary>
        /// <param name="eventData">body of the event</param>
        Task SendEventAsync(EventData eventData);
    }
}
