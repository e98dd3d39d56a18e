/*
 * Reply to the alarm rules request, holding the rules as full AlarmRule payloads.
 */
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface IAlarmRulesResponse : IResponse
	{
		IList<AlarmRule> AlarmRuleList { get; }
	}
}
