/*
 * Request for how many alarms are in process, carrying the caller's user context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface INumberOfInProcessAlarmsRequest : IRequest
    {
        UserContext UserContext { get; }
    }
}
