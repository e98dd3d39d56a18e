using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Paged by the query's Skip and Take. Take defaults to 0 in AlarmHistoryQuery, so callers
    /// should set it.
    /// </summary>
    public interface IAlarmHistoryRequest : IRequest
    {
        /// <summary>
        /// Gets alarm history.
        /// </summary>
        AlarmHistoryQuery Query { get; }

        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }
    }
}
