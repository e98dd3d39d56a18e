/*
 * Request for how many new alarms exist, carrying the caller's user context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface INumberOfNewAlarmsRequest : IRequest
    {
        UserContext UserContext { get; }
    }
}
