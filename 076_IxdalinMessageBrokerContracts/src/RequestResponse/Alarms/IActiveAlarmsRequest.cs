using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// AlarmQuery's Take default of 100 caps the results. The user context carries the claims and
    /// divisions that may limit what is returned.
    /// </summary>
    public interface IActiveAlarmsRequest : IRequest
    {
        /// <summary>
        /// Gets alarm query.
        /// </summary>
        AlarmQuery Query { get; }

        /// <summary>
        /// Gets the user context.
        /// </summary>
        UserContext UserContext { get; }
    }
}
