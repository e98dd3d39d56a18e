/*
 * Holds one alarm instance: its event data is fixed at construction, and only State can change
 * afterwards. The descriptor and the comment are not stored. Each access asks the injected fetcher
 * again, using DescriptorKey and Id.ObjectId respectively. Whether EventType is read as a state or
 * a signal event type depends on IsStateEvent.
 */
using System;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.RemoteInterfaces.SharedEnums;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.EventsAndStates;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
	public class AlarmItem: IAlarmItem
	{
		private readonly IDescriptorAndCommentFetcher alarmDataFetcher;
		private readonly AdditionalDataEntry[] additionalData;
		private readonly DeviceDescriptor[] eventAssociatedDevices;

		internal AlarmItem(InstanceId id, int descriptorKey, AlarmState state, DateTime triggeringEventTimeUtc,
			int eventType, bool isStateEvent, string eventOldState, IDescriptorAndCommentFetcher alarmDataFetcher, string userName,
			string detailsText, AdditionalDataEntry[] additionalData, DeviceDescriptor[] eventDevices)
		{
			Id = id;
			DescriptorKey = descriptorKey;
			State = state;
			TriggeringEventTimeUtc = triggeringEventTimeUtc;
			EventType = eventType;
			IsStateEvent = isStateEvent;
			EventOldState = eventOldState;
			EventDetailsText = detailsText;
			this.alarmDataFetcher = alarmDataFetcher;
			this.additionalData = additionalData;
			EventUserName = userName;
			// A null device array becomes an empty one, so GetEventAssociatedDevices never returns
			// null.
			eventAssociatedDevices = eventDevices ?? new DeviceDescriptor[0];
		}

		public InstanceId Id { get; }

		public int DescriptorKey { get; }

		public AlarmState State { get; set; }

		public DateTime TriggeringEventTimeUtc { get; }

		public int EventType { get; }

		public bool IsStateEvent { get; }
		public string EventUserName { get; }
		public string EventDetailsText { get; }

		public string EventTypeId
		{
			get
			{
				// The same numeric EventType is cast to StateEventType or to SignalEventType
				// depending on this flag, and each cast goes through its own helper.
				if (IsStateEvent)
				{
					return StateEnumTypesHelper.StateEventType2EventTypeId((StateEventType)this.EventType);
				}
				return SignalEnumTypesHelper.SignalEventType2EventTypeId((SignalEventType)this.EventType);
			}
		}
		public string EventOldState { get; }

		/// <summary>
		/// A state event whose numeric type equals ExternalData still yields false here.
		/// </summary>
		public bool IsExternalDataAlarm => !IsStateEvent && EventType == (int) SignalEventType.ExternalData;

		/// <summary>
		/// Nothing is cached, so every read calls the fetcher again.
		/// </summary>
		public AlarmConfigData Descriptor => alarmDataFetcher.FetchAlarmConfigData(DescriptorKey);

		/// <summary>
		/// Returns the array given to the constructor, which is not null-replaced as the device
		/// array is.
		/// </summary>
		public AdditionalDataEntry[] GetAdditionalData() => additionalData;

		public DeviceDescriptor[] GetEventAssociatedDevices() => eventAssociatedDevices;

		/// <summary>
		/// Looked up by the instance's ObjectId rather than by DescriptorKey.
		/// </summary>
		public string GetComment() => alarmDataFetcher.FetchComment(Id.ObjectId);
	}
}
