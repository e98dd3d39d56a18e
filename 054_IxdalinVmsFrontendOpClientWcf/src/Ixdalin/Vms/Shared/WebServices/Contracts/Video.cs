// Additional-data search, face-recognition, shared-resources-broker (Allegiant matrix), decoder-management,
// device-control and events-and-states contracts of the VMS server, with the members the operator client uses.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch
{
    [DataContract]
    public enum SearchState
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Running = 1,
        [EnumMember] Incomplete = 2,
        [EnumMember] Complete = 3,
        [EnumMember] CompleteButLimited = 4,
        [EnumMember] Cancelled = 5,
        [EnumMember] TooWide = 6
    }

    [DataContract]
    public class AttributeCondition
    {
        [DataMember] public string AttributeId { get; set; }
        [DataMember] public string AttributeValue { get; set; }
    }

    [DataContract]
    public class SearchParameter
    {
        [DataMember] public Guid[] Cameras { get; set; }
        [DataMember] public DateTime? StartTimeUtc { get; set; }
        [DataMember] public DateTime? EndTimeUtc { get; set; }
        [DataMember] public int MaxSearchResultRowsPerCall { get; set; }
        [DataMember] public AttributeCondition[] AttributeFilter { get; set; }
    }

    [DataContract]
    public class SearchResultRow
    {
        [DataMember] public Guid CameraId { get; set; }
        [DataMember] public DateTime TimeUtc { get; set; }
        [DataMember] public KeyValuePair<string, string>[] Attributes { get; set; }
    }

    [DataContract]
    public class SearchResult
    {
        [DataMember] public int Progress { get; set; }
        [DataMember] public SearchState SearchState { get; set; }
        [DataMember] public SearchResultRow[] SearchResultList { get; set; }
    }

    [ServiceContract]
    public interface IAdditionalDataSearchService
    {
        [OperationContract] void StartSearch(SearchParameter searchParameter);
        [OperationContract] SearchResult GetSearchResult();
        [OperationContract] void CancelSearch();
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.FaceRecognition
{
    [DataContract]
    public class ReferenceData
    {
        [DataMember] public Guid SubjectId { get; set; }
        [DataMember] public string ImageId { get; set; }
        [DataMember] public double Confidence { get; set; }
    }

    [DataContract]
    public class ClassificationData
    {
        [DataMember] public Guid SubjectId { get; set; }
        [DataMember] public string SubjectName { get; set; }
        [DataMember] public double Confidence { get; set; }
    }

    [DataContract]
    public class FaceRecognitionData
    {
        [DataMember] public DateTime StartTimeUtc { get; set; }
        [DataMember] public DateTime EndTimeUtc { get; set; }
        [DataMember] public int NumberOfSnapshotImages { get; set; }
        [DataMember] public Guid VideoSourceObjectId { get; set; }
        [DataMember] public ClassificationData Classification { get; set; }
        [DataMember] public List<ReferenceData> References { get; set; }
    }

    [DataContract]
    public class SubjectData
    {
        [DataMember] public Guid SubjectId { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class ImageData
    {
        [DataMember] public string ImageId { get; set; }
        [DataMember] public byte[] Image { get; set; }
    }

    [ServiceContract]
    public interface IFaceRecognitionService
    {
        [OperationContract] FaceRecognitionData GetFaceRecognitionAlarmData(Guid alarmId);
        [OperationContract] Task<SubjectData> GetSubjectAsync(Guid subjectId);
        [OperationContract] Task<ImageData> GetSubjectImageAsync(Guid subjectId, string imageId);
        [OperationContract] Task<ImageData[]> GetSubjectImagesAsync(Guid subjectId);
        [OperationContract] Task<byte[][]> GetSnapshotImagesAsync(Guid alarmId, int startIndex, int count);
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker
{
    [DataContract]
    public enum ReservationResultType
    {
        [EnumMember] Failed = 0,
        [EnumMember] PartialReservation = 1,
        [EnumMember] CompleteReservation = 2
    }

    [DataContract]
    public class ReservationToken
    {
        [DataMember] public Guid Id { get; set; }
    }

    [DataContract]
    public class ReservationResult
    {
        [DataMember] public ReservationResultType ResultType { get; set; }
        [DataMember] public ReservationToken ReservationToken { get; set; }
    }

    [DataContract]
    public enum AllegiantSequenceControlCommand
    {
        [EnumMember] Run = 0,
        [EnumMember] Hold = 1,
        [EnumMember] StepForward = 2,
        [EnumMember] StepBackward = 3
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.DecoderManagement
{
    public enum AlarmListCommand { Acknowledge, Clear, Next, Previous }
    public enum SequenceCommand { Start, Stop, Next, Previous }
    public enum MonitorGroupStatus { Unknown, Available, NotAvailable }

    [DataContract]
    public class DecoderDisplayLayout
    {
        [DataMember] public int Columns { get; set; }
        [DataMember] public int Rows { get; set; }
    }

    [DataContract]
    public class DisplayCameraOptions
    {
        [DataMember] public bool ShowOsd { get; set; }
    }

    [DataContract]
    public class LoadedSequenceInfo
    {
        [DataMember] public Guid SequenceId { get; set; }
        [DataMember] public Guid MonitorId { get; set; }
    }

    [DataContract]
    public class MonitorGroupCamera
    {
        [DataMember] public Guid CameraId { get; set; }
        [DataMember] public int Position { get; set; }
    }

    [DataContract]
    public class MonitorState
    {
        [DataMember] public Guid MonitorId { get; set; }
        [DataMember] public Guid[] DisplayedCameras { get; set; }
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.DeviceControl
{
    [DataContract]
    public class AuthorizationContext
    {
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    public enum DoorCommand { Open, Close, Lock, Unlock, Secure, Unsecure }
    public enum BypassMode { Bypass, Unbypass }
    public enum TypeOfArming { Disarm, PerimeterArm, MasterArm }
    public enum RecordingType { Continuous, Alarm, Motion, Manual }

    [DataContract]
    public class AuxCommandValue
    {
        [DataMember] public int CommandId { get; set; }
        [DataMember] public bool Value { get; set; }
    }

    [DataContract]
    public class ExportSetting
    {
        [DataMember] public string TargetDirectory { get; set; }
        [DataMember] public DateTime StartTimeUtc { get; set; }
        [DataMember] public DateTime EndTimeUtc { get; set; }
    }

    [DataContract]
    public class StartRecordingSetting
    {
        [DataMember] public RecordingType RecordingType { get; set; }
        [DataMember] public TimeSpan Duration { get; set; }
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts.EventsAndStates
{
    public enum StateEventType
    {
        Unknown = 0,
        ConnectionState = 1,
        RecordingState = 2,
        RelayState = 3,
        InputState = 4,
        DoorState = 5
    }

    [DataContract]
    public class TypedState
    {
        [DataMember] public StateEventType EventType { get; set; }
        [DataMember] public string Value { get; set; }
    }
}
