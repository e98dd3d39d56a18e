/*
 * Command to update one alarm, keyed by AlarmId: its texts, notes, priority, status and
 * resolution.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Alarms
{
	public interface IUpdateAlarmCommandRequest : IRequest
	{
		Guid RequestId { get; }

		UserContext UserContext { get; }

		[Required]
		Guid AlarmId { get; }

		string Name { get; }

		string Description { get; }

		string Instructions { get; }

		string Notes { get; }

		/// <summary>
		/// Priority and status are enums, so Required never fails on them, and a default value
		/// passes.
		/// </summary>
		[Required]
		AlarmPriority AlarmPriority { get; }

		[Required]
		AlarmStatus AlarmStatus { get; }

		string Resolution { get; }
	}
}
