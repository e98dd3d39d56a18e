// Data contracts of the DVR service (svcutil style): the types its service contracts exchange,
// with the members that the proxy reads and writes.
namespace Ixdalin.VideoSDKs.DVR.DVRService.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AccessDeniedException
    {
        [DataMember]
        public string Message { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DatabaseException
    {
        [DataMember]
        public string Message { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class InvalidSubDeviceIdException
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public Guid SubDeviceId { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class WrongUserCredentialsException
    {
        [DataMember]
        public string Message { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [KnownType(typeof(UserCredentials4Eyes))]
    public partial class UserCredentials
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ClientInfo { get; set; }

        [DataMember]
        public string ClientHost { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class UserCredentials4Eyes : UserCredentials
    {
        [DataMember]
        public string Name2 { get; set; }

        [DataMember]
        public string Password2 { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataField
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataQueryHit
    {
        [DataMember]
        public AppDataField[] AppDataFields { get; set; }

        [DataMember]
        public DateTime From { get; set; }

        [DataMember]
        public DateTime To { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataRecord
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long DeviceId { get; set; }

        [DataMember]
        public DateTime DeviceTimeStamp { get; set; }

        [DataMember]
        public DateTime StartTimeOfAlarm { get; set; }

        [DataMember]
        public DateTime EndTimeOfAlarm { get; set; }

        [DataMember]
        public AppDataField[] AppDataFields { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class MotionQueryHit
    {
        [DataMember]
        public DateTime From { get; set; }

        [DataMember]
        public DateTime To { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [KnownType(typeof(ImageItem))]
    [KnownType(typeof(AudioItem))]
    public partial class MediaItem
    {
        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public bool IsKeyItem { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class ImageItem : MediaItem
    {
        [DataMember]
        public VideoComprType ComprType { get; set; }

        [DataMember]
        public int FrameNumber { get; set; }

        [DataMember]
        public MotionDetectionInfo MotionInfo { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AudioItem : MediaItem
    {
        [DataMember]
        public AudioComprType ComprType { get; set; }

        [DataMember]
        public AudioSampleType SampleType { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class MotionDetectionInfo
    {
        [DataMember]
        public MotionDetectionType DetectionType { get; set; }

        [DataMember]
        public int DimX { get; set; }

        [DataMember]
        public int DimY { get; set; }

        [DataMember]
        public byte[] MotionData { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    [KnownType(typeof(VideoInputInfo))]
    [KnownType(typeof(AudioInputInfo))]
    [KnownType(typeof(RelayInfo))]
    [KnownType(typeof(AlarmInputInfo))]
    public partial class SubDeviceInfo
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public SubDeviceType DeviceType { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class VideoInputInfo : SubDeviceInfo
    {
        [DataMember]
        public VideoInputSignalPresence SignalPresence { get; set; }

        [DataMember]
        public VideoInputSignalQuality SignalQuality { get; set; }

        [DataMember]
        public MotionDetection MotionDetection { get; set; }

        [DataMember]
        public RecordingMode RecordingMode { get; set; }

        [DataMember]
        public VideoComprType EncodingType { get; set; }

        [DataMember]
        public UserPermissions UserPermissions { get; set; }

        [DataMember]
        public AudioInputInfo AudioInputInfo { get; set; }

        [DataMember]
        public PTZDeviceInfo PTZControlInfo { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AudioInputInfo : SubDeviceInfo
    {
        [DataMember]
        public AudioInputStatus Status { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class RelayInfo : SubDeviceInfo
    {
        [DataMember]
        public RelayStatus Status { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AlarmInputInfo : SubDeviceInfo
    {
        [DataMember]
        public AlarmInputStatus Status { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PTZDeviceInfo
    {
        [DataMember]
        public string[] Commands { get; set; }

        [DataMember]
        public string[] Prepositions { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class SubDeviceEvents
    {
        [DataMember]
        public bool BufferOverflow { get; set; }

        [DataMember]
        public SubDeviceInfo[] Events { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class LiveStreamEvent
    {
        [DataMember]
        public Guid SubDeviceId { get; set; }

        [DataMember]
        public MediaItem[] MediaItems { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DVREvents
    {
        [DataMember]
        public bool ConfigurationChanged { get; set; }

        [DataMember]
        public SubDeviceEvents[] SubDeviceEvents { get; set; }

        [DataMember]
        public LiveStreamEvent[] LiveStreamEvents { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DVRInfo
    {
        [DataMember]
        public Version Version { get; set; }

        [DataMember]
        public SubDeviceInfo[] SubDevices { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DatabaseInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class LiveStreamRequest
    {
        [DataMember]
        public Guid SubDeviceId { get; set; }

        [DataMember]
        public bool KeyFramesOnly { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class NotificationSettings
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PlaybackInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PlaybackSettings
    {
        [DataMember]
        public bool KeyItemsOnly { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class SystemTime
    {
        [DataMember]
        public ushort Year { get; set; }

        [DataMember]
        public ushort Month { get; set; }

        [DataMember]
        public ushort DayOfWeek { get; set; }

        [DataMember]
        public ushort Day { get; set; }

        [DataMember]
        public ushort Hour { get; set; }

        [DataMember]
        public ushort Minute { get; set; }

        [DataMember]
        public ushort Second { get; set; }

        [DataMember]
        public ushort Milliseconds { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class TimeZoneInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class Win32TimeZoneInfo
    {
        [DataMember]
        public uint Id { get; set; }

        [DataMember]
        public int Bias { get; set; }

        [DataMember]
        public string StandardName { get; set; }

        [DataMember]
        public SystemTime StandardDate { get; set; }

        [DataMember]
        public int StandardBias { get; set; }

        [DataMember]
        public string DaylightName { get; set; }

        [DataMember]
        public SystemTime DaylightDate { get; set; }

        [DataMember]
        public int DaylightBias { get; set; }
    }

}
