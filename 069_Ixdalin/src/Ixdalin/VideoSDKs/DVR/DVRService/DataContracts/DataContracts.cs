// Data contracts of the DVR service (svcutil style), the types its service contracts exchange.
namespace Ixdalin.VideoSDKs.DVR.DVRService.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AccessDeniedException
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DatabaseException
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class InvalidSubDeviceIdException
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class WrongUserCredentialsException
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataField
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataQueryHit
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AppDataRecord
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class MediaItem
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class ImageItem : MediaItem
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AudioItem : MediaItem
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DVREvents
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DVRInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class DatabaseInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class LiveStreamRequest
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class MotionQueryHit
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class NotificationSettings
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PTZDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PlaybackInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class PlaybackSettings
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class SubDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class VideoInputInfo : SubDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AudioInputInfo : SubDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class RelayInfo : SubDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class AlarmInputInfo : SubDeviceInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class SubDeviceEvents
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class TimeZoneInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class Win32TimeZoneInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class UserCredentials
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class UserCredentials4Eyes : UserCredentials
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class MotionDetectionInfo
    {
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Ixdalin.VideoSDKs.DVR.DVRService.DataContracts")]
    public partial class SystemTime
    {
    }

}
