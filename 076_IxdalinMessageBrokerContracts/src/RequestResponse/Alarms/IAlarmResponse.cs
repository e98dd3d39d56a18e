using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// A single alarm result, returned for IAlarmRequest.
    /// </summary>
    public interface IAlarmResponse : IResponse
    {
        /// <summary>
        /// Gets alarm as DTOs.
        /// </summary>
        Alarm Alarm { get; }
    }
}
