// Alarm service contract of the VMS server, with the operations and data members the operator client uses.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService
{
    [DataContract]
    public enum AlarmState
    {
        [EnumMember] New = 0,
        [EnumMember] Accepted = 1,
        [EnumMember] WorkflowFinished = 2,
        [EnumMember] Pending = 3
    }

    [DataContract]
    public enum AlarmFaultType
    {
        [EnumMember] Unknown = 0,
        [EnumMember] AlarmAlreadyAccepted = 1,
        [EnumMember] StateChangeAlreadyPending = 2,
        [EnumMember] MidaAssignedButNotActive = 3,
        [EnumMember] CannotSetAlarmToNew = 4,
        [EnumMember] AlarmTriggeringStateLasts = 5,
        [EnumMember] AlarmNotFound = 6
    }

    [DataContract]
    public class AlarmFault
    {
        [DataMember] public AlarmFaultType FaultType { get; set; }
        [DataMember] public string Message { get; set; }
    }

    [DataContract]
    public enum AlarmDisplayableContentType
    {
        [EnumMember] Other = 0,
        [EnumMember] Document = 1,
        [EnumMember] Camera = 2
    }

    public enum CameraShowMode
    {
        ShowLive = 0,
        ShowPlayback = 1,
        ShowPlaybackInPause = 2,
        ShowPlaybackWithLoop = 3,
        ShowPlaybackInPauseWithLoop = 4
    }

    public enum PanoramicViewMode
    {
        CircleMode = 0,
        Quad1OnWallQuad11On31 = 1,
        Quad1On4Quad1On4Quad3On4 = 2,
        VirtualView = 3
    }

    public enum PanoramicCameraViewMode
    {
        CircleMode,
        Quad1OnWallQuad11On31,
        Quad1On4Quad1On4Quad3On4,
        VirtualView
    }

    [DataContract]
    public enum AlarmRecordingMode
    {
        [EnumMember] None = 0,
        [EnumMember] StartAlarmRecording = 1,
        [EnumMember] StopAlarmRecording = 2
    }

    [DataContract]
    public class PanoramicCameraPosition
    {
        [DataMember] public int ViewMode { get; set; }
        [DataMember] public double Pan { get; set; }
        [DataMember] public double Tilt { get; set; }
        [DataMember] public double Zoom { get; set; }
    }

    [DataContract]
    public class EventSourceDescriptor
    {
        [DataMember] public Guid DeviceId { get; set; }
        [DataMember] public string DeviceName { get; set; }
        [DataMember] public string StateEventValue { get; set; }
    }

    [DataContract]
    public class AlarmCameoDisplayable
    {
        [DataMember] public int Index { get; set; }
        [DataMember] public Guid IdOfDisplayable { get; set; }
        [DataMember] public AlarmDisplayableContentType ContentType { get; set; }
        [DataMember] public int ShowMode { get; set; }
        [DataMember] public PanoramicCameraPosition PanoramicPosition { get; set; }
    }

    [DataContract]
    public class AlarmCameraOption
    {
        [DataMember] public Guid CameraId { get; set; }
        [DataMember] public int PredefinedPositionIndex { get; set; }
        [DataMember] public int AuxCommandId { get; set; }
        [DataMember] public AlarmRecordingMode AlarmRecordingMode { get; set; }
    }

    [DataContract]
    public class AlarmDescriptor
    {
        [DataMember] public int Key { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public EventSourceDescriptor EventSourceDescriptor { get; set; }
        [DataMember] public bool ForceWorkflow { get; set; }
        [DataMember, MinVersion("5.5")] public Guid WorkflowDocumentId { get; set; }
        [DataMember] public Guid MediaResourceId { get; set; }
        [DataMember] public Guid ScriptletId { get; set; }
        [DataMember] public AlarmCameoDisplayable[] AlarmCameoDisplayables { get; set; }
        [DataMember] public AlarmCameraOption[] AlarmCameras { get; set; }
        [DataMember] public bool AllowComment { get; set; }
        [DataMember] public bool IsRecordOnly { get; set; }
        [DataMember] public bool BlinkHotspots { get; set; }
        [DataMember] public int Priority { get; set; }
        [DataMember] public int ColorArgb { get; set; }
        /// <summary>Name of the alarm service, the key of its version look-ups.</summary>
        public const string Alarm = "Alarm";
    }

    [DataContract]
    public class AssociatedDevice
    {
        [DataMember] public Guid DeviceId { get; set; }
        [DataMember] public string DeviceName { get; set; }
    }

    [DataContract]
    public class AlarmStateRecord
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public int AlarmDescriptorKey { get; set; }
        [DataMember] public AlarmState State { get; set; }
        [DataMember] public DateTime TriggeringEventTimeUtc { get; set; }
        [DataMember] public int TriggeringEventType { get; set; }
        [DataMember] public string TriggeringEventOldStateValue { get; set; }
        [DataMember] public string TriggeringEventUserName { get; set; }
        [DataMember] public string TriggeringEventDetailsText { get; set; }
        [DataMember] public AssociatedDevice[] TriggeringEventAssociatedDevices { get; set; }
    }

    [ServiceContract]
    public interface IAlarmService : IVersion
    {
        [OperationContract]
        [FaultContract(typeof(AlarmFault))]
        [FaultContract(typeof(AuthorizationFault))]
        void ChangeAlarmState(Guid alarmId, AlarmState requestedState);

        [OperationContract]
        void ChangeAlarmComment(Guid alarmId, string comment);
    }

}

namespace Ixdalin.Vms.Shared.WebServices.ClientContracts
{
    using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;

    [ServiceContract]
    public interface IAlarmServiceAsync : IAlarmService
    {
        [OperationContract(Action = "http://tempuri.org/IAlarmService/ChangeAlarmState", ReplyAction = "http://tempuri.org/IAlarmService/ChangeAlarmStateResponse")]
        Task ChangeAlarmStateAsync(Guid alarmId, AlarmState requestedState);

        [OperationContract(Action = "http://tempuri.org/IAlarmService/ChangeAlarmComment", ReplyAction = "http://tempuri.org/IAlarmService/ChangeAlarmCommentResponse")]
        Task ChangeAlarmCommentAsync(Guid alarmId, string comment);
    }
}
