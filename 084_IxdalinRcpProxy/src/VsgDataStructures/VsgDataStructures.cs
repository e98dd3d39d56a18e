using System;

//! @namespace Reflects the configuration of VSG
namespace Ixdalin.RcpProxy.VsgDataStructures
{
    // \sa DeviceVerifyLogin type ClientType
    public enum DeviceProfile : byte
    {
        /// <summary>
        /// These byte values follow the ClientType field of the login request and are not flags,
        /// although 1 and 2 look like bits.
        /// </summary>
        ProfileT = 0x01,
        ProfileS = 0x02
    }

    // \sa SystemMessage type ConfigurationMode
    public enum ConfigurationMode : byte
    {
        /// <summary>
        /// The value is one byte in the system message, with 0 for a complete and 1 for a partial
        /// configuration.
        /// </summary>
        Complete = 0x00,
        Partial = 0x01
    }

    // \sa VsgChannelConfig type  TargetType 
    public enum OnvifTokenType
    {
        Camera = 0,
        Profile
    }

//! \sa VsgChannelConfig type CameraType
    public enum CameraProtocol
    {
        None = 0,
        /// <summary>
        /// The numbers follow the channel CameraType field, so 0 means no camera is set for the
        /// channel.
        /// </summary>
        Onvif = 1,      // is used when channel is onvif
        Jpeg = 2,       // cgi-based Jpeg
        Ixdalin = 3,      // RCP+
        Rtsp = 4,       // RTSP with no specified baseline protocol
        RtspH263 = 5,   // RTSP with H.263
        RtspH264 = 6,   // RTSP with H.264
        RtspJpeg = 7    // RTSP with JPEG
    }
    
    // \sa VsgChannelConfig type  TransportType
    public enum ConnectionType
    {
        /// <summary>
        /// The implicit values 0 to 3 are expected to match the TransportType field of the channel.
        /// </summary>
        UdpUnicast = 0,
        UdpMulticast,
        Tcp,
        Rtsp,
    }

    public enum CameraAction
    {
        Add = 0,
        Remove = 1,
    }

    //! \sa DeviceInfoEvent type manufacturerId
    public enum ManufacturerId
    {
        /// <summary>
        /// Unknown is the default 0, so a field that was never set reads as Unknown.
        /// </summary>
        Unknown = 0,
        Ixdalin = 1
    }

    //! @details Helper to map Onvif configuration to RCP+
    public struct VsgOnvifCameraConfig
    {
        /// <summary>
        /// These are value types, so a copy taken from a collection does not change the stored
        /// entry.
        /// </summary>
        public UInt16 CameraId;
        public OnvifTokenType TokenType;
        public string TokenName;
    }

    //! ! @details Helper to map Onvif Input/Relay to RCP+
    public struct VsgOnvifIO
    {
        public UInt16 Id;
        public string TokenName;
    }

    //! @details Helper to add RCP+ camera config in RTSP protocol
    public struct VsgRcppCameraConfig
    {
        public UInt16 CameraId;
        public UInt16 LineNumber;
        public UInt16 StreamNumber;
    }
}
