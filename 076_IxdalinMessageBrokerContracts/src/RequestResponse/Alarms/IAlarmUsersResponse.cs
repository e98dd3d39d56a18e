/*
 * Reply to the alarm users request, listing each user as a plain string.
 */
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface IAlarmUsersResponse : IResponse
	{
		IList<string> AlarmUsers { get; }
	}
}
