using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper
{
	internal partial class DefaultAcsMappingProvider
	{
		/// <summary>
		/// Maps a device state to door events: the state's value (a value type of the state type)
		/// gives the door's access mode, contact state and operation mode, and one event is made for
		/// each of them that the value tells. An unknown value gives no event.
		/// </summary>
		public override IEnumerable<IAcsEvent> CreateAcsEvents(State deviceState, StateType stateType)
		{
			var stateValueType = stateType.StateValueTypes?.FirstOrDefault(value => value.Id == deviceState.Value);
			if (stateValueType == null)
			{
				return Enumerable.Empty<IAcsEvent>();
			}

			var timeUtc = deviceState.LastUpdated?.UtcDateTime ?? DateTime.UtcNow;
			var events = new List<IAcsEvent>();
			var doorState = GetDoorState(stateValueType);
			if (doorState != AcsDoorState.Unknown)
			{
				events.Add(new AcsDoorStateChangedEvent(deviceState.SourceId, timeUtc, doorState));
			}
			var contactState = GetDoorContactState(stateValueType);
			if (contactState != AcsDoorContactState.Unknown)
			{
				events.Add(new AcsDoorContactStateChangedEvent(deviceState.SourceId, timeUtc, contactState));
			}
			var operationMode = GetDoorOperationMode(stateValueType);
			if (operationMode != AcsDoorOperationMode.Unknown)
			{
				events.Add(new AcsDoorOperationModeChangedEvent(deviceState.SourceId, timeUtc, operationMode));
			}
			return events;
		}
	}
}
