/*
 * Lists the 16-bit codes that name each tag in the event-mapping payload, where a tag is written
 * as total length, this code, then either raw value bytes or nested tags. TagNode writes a member
 * by casting it to ushort. When reading, it keeps codes that match no member and logs a warning.
 * Codes are grouped by hex range, and only the group codes that TagNode.IsContainer lists, such as
 * DeviceGroup or TopicGroup, hold sub-tags; the rest carry plain value bytes.
 */
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.RcpProxy
{
    enum ConfigTag: ushort
    {
        #region Top Level Tags
        /// <summary>
        /// ConfigurationMode is not one of the container codes, so a tag with this code is read as
        /// plain value bytes.
        /// </summary>
        ConfigurationMode               = 0x1000,
        DeviceGroup                     = 0x2000,
        DeviceId                        = 0x2001,
        DeviceUrl                       = 0x2002,
        DeviceName                      = 0x2003,
        DeviceProtocol                  = 0x2004,
        SubscribeToEvent                = 0x2005,
        ApplyDefault                    = 0x2006,
        MappingFileType                 = 0x2007,
        MappingTableName                = 0x2008,
        MappingSchemaVersion            = 0x2009,
        /// <summary>
        /// Values are hexadecimal, so this follows 0x2009 and leaves 0x200A to 0x200F without a
        /// member.
        /// </summary>
        MappingFileVersion              = 0x2010,
        Manufacturer                    = 0x2011,
        Model                           = 0x2012,
        ProfileToUse                    = 0x2013,
        CustomMappingError              = 0x2014,

        CameraGroup                     = 0x2100,
        CameraId                        = 0x2101,
        CameraConnectionType            = 0x2102,

        OnvifProfileToken               = 0x2110,
        OnvifVideoToken                 = 0x2111,

        JpegFrameRate                   = 0x2120,

        RcpLineNumber                   = 0x2130,
        RcpStreamNumber                 = 0x2131,

        InputGroup                      = 0x2200,
        InputId                         = 0x2201,
        OnvifInputToken                 = 0x2210,

        RelayGroup                      = 0x2300,
        RelayId                         = 0x2301,
        OnvifRelayToken                 = 0x2310,
        #endregion

        #region 2400s - 2600s
        TopicGroup                      = 0x2400,
        TopicName                       = 0x2401,
        EventGroup                      = 0x2500,
        EventId                         = 0x2501,
        EventType                       = 0x2502,
        EventSubtype                    = 0x2503,
        ConditionGroup                  = 0x2600,
        EventState                      = 0x2601,
        DataName                        = 0x2602,
        DataType                        = 0x2603,
        DataValue                       = 0x2604,
        EventMatch                      = 0x2605,
        #endregion

        #region 2700s
        TriggerGroup                    = 0x2700,
        TriggerSourceToken              = 0x2701,
        TriggerSourceMatch              = 0x2702,
        SourceGroup                     = 0x2800,
        SourceTriggerEvent              = 0x2801,
        SourceName                      = 0x2802,
        SourceType                      = 0x2803,
        SourceValue                     = 0x2804,
        KeyGroup                        = 0x2900,
        KeyName                         = 0x2901,
        KeyType                         = 0x2902,
        KeyValue                        = 0x2903,
        #endregion


        #region Event Data Tags
        /// <summary>
        /// GenericEventData and SystemEventData are container codes in TagNode, so their payload is
        /// parsed as nested tags.
        /// </summary>
        GenericEventData                = 0x3000,
        SystemEventData                 = 0x3100,
        #endregion

        #region Proxy Parameters
        /// <summary>
        /// TimeOffset sits right after SystemEventData at 0x3101, but it is not a container code,
        /// so it is read as plain bytes.
        /// </summary>
        TimeOffset                      = 0x3101,
        MaxSupportedGOPLength           = 0x3102,
        ConfiguredGOPLength             = 0x3103,
        #endregion

        Invalid                         = 0xFFFF
    }
}
