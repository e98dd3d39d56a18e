using System;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Represents the alarm item in the alarm list control and offers alarm item information.
    /// </summary>
    public interface IAlarmItem
    {
        /// <summary>
        /// Gets the id. The alarm id is assigned by the system, is not available directly in the client UI (only as hex value) and is the unique identifier to process an alarm.
        /// Note that the ids of the alarm sender can be reused and are not unique in the system.
        /// If the alarm identifier is not unique, please see the the <see cref="DescriptorKey"/>.
        /// </summary>
        InstanceId Id { get; }

        /// <summary>
        /// Gets the alarm descriptor key. This key is the key for accessing the <see cref="AlarmConfigData"/> of which the <see cref="AlarmDescriptor"/> is part of.
        /// This is useful, because multiple alarms can be configured as part of the same descriptor!
        /// </summary>
        int DescriptorKey { get; }
        
        /// <summary>
        /// Gets or sets the state of the alarm item. Used in context menu to distinguish between accepted, rejected/Cleared and Cleared/Automatical.
        /// Switch Cleared to Automatical/Manual if the client receives another comment attached to this alarm!
        /// </summary>
        AlarmState State { get; set; }

        /// <summary>
        /// Gets the time of the trigger.
        /// </summary>
        DateTime TriggeringEventTimeUtc { get; }

        /// <summary>
        /// Gets the event type of the alarm item. <see cref="EventTypeId"/> maps against the enum <see cref="EventTypeId"/>
        /// </summary>
        int EventType { get; }

        /// <summary>
        /// Gets whether the StateEvent is true or false.
        /// </summary>
        bool IsStateEvent { get; }

        /// <summary>
        /// Gets the id of the event type (maps to <see cref="EventType" />).
        /// </summary>
        string EventTypeId { get; }

        /// <summary>
        /// Gets the old state of the alarm item.
        /// </summary>
        string EventOldState { get; }

        /// <summary>
        /// Gets a value indicating whether the alarm was triggered by the AlarmController or not.
        /// </summary>
        bool IsExternalDataAlarm { get; }

        /// <summary>
        /// Gets the configuration data of the alarm.
        /// </summary>
        AlarmConfigData Descriptor { get; }

        /// <summary>
        /// Gets additional data of the alarm.
        /// </summary>
        /// <returns>
        /// Array of <see cref="AdditionalDataEntry"/>.
        /// </returns>
        AdditionalDataEntry[] GetAdditionalData();

        /// <summary> Get the alarm comment. </summary>
        /// <returns> Alarm comment. </returns>
        string GetComment();

        /// <summary>
        /// Gets formatted text of the alarm in the alarm list control.
        /// </summary>
        /// <since>12.0</since>
        string EventDetailsText { get; }

        /// <summary>
        /// Gets the name of the user.
        /// Can be string.empty if the name of the triggering user cannot be completely resolved for any reason.
        /// </summary>
        string EventUserName { get; }

        /// <summary>
        /// Gets the list of devices associated with the alarm.
        /// </summary>
        /// <since>12.0</since>
        DeviceDescriptor[] GetEventAssociatedDevices();
    }
}
