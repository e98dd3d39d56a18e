/*
 * Reply contract describing one alarm rule: its identity and texts, category, tags, default
 * priority and the event triggers it reacts to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Payloads.Alarms;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface IAlarmRuleResponse : IResponse
	{
		/// <summary>
		/// A Guid is never null, so Required lets an empty Guid pass.
		/// </summary>
		[Required]
		Guid Id { get; }

		[Required]
		string Name { get; }

		string Description { get; }

		string Instructions { get; }

		[Required]
		AlarmCategory AlarmCategory { get; }

		IList<string> Tags { get; }

		[Required]
		AlarmPriority DefaultPriority { get; }

		IList<AlarmEventTrigger> EventTriggers { get; }
	}
}
