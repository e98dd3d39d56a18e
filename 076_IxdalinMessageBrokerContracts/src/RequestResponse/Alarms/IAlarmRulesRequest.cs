/*
 * Request for the list of alarm rules, carrying only the caller's user context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    public interface IAlarmRulesRequest : IRequest
    {
        UserContext UserContext { get; }
    }
}
