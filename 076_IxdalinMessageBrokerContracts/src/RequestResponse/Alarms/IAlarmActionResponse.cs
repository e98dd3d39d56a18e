using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
    /// <summary>
    /// Generic wrapper, so one response contract serves every alarm action whatever its result
    /// type.
    /// </summary>
    public interface IAlarmActionResponse<T> : IResponse
    {
        /// <summary>
        /// Gets payload as a property.
        /// Type is a substitution of templates.
        /// </summary>
        T Payload { get; }
    }
}
