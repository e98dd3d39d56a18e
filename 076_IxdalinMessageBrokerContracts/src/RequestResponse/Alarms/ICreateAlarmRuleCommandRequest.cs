/*
 * Command to create an alarm rule from a name, optional texts, a category, tags and event
 * triggers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface ICreateAlarmRuleCommandRequest : IRequest
	{
		UserContext UserContext { get; }

		/// <summary>
		/// Only Name carries Required here, and a null or blank name fails it.
		/// </summary>
		[Required]
		string Name { get; }

		string Description { get; }

		string Instructions { get; }

		AlarmCategory Category { get; }

		IList<string> Tags { get; }

		IList<AlarmEventTrigger> EventTriggers { get; }
	}
}
