/*
 * Request for the alarm users, carrying only the caller's user context.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface IAlarmUsersRequest : IRequest
	{
		UserContext UserContext { get; }
	}
}
