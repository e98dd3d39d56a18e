/*
 * Holds one camera entry of a streaming-gateway device configuration and converts it to and from
 * tag-length-value bytes. Assign parses the tags belonging to one camera group out of a shared
 * input stream, sets the matching properties, and collects readable parse errors. StreamToPayload
 * writes the camera ID and connection type, then only the tags the given camera protocol uses. The
 * internal constructors fill in the fields each protocol needs and leave the rest at zero or
 * empty.
 */
using log4net;
using System.Text;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    public class VcsStreamingGatewayCameraConfig
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(VcsStreamingGatewayCameraConfig));

        /// <summary>
        /// Collects the messages from the latest Assign call; it is cleared at the start of each
        /// call and exposed through ErrorMessage.
        /// </summary>
        private readonly StringBuilder errorMessages = new StringBuilder();

        public string TokenName { get; private set; } = string.Empty;

        internal VcsStreamingGatewayCameraConfig() { }

        /// <summary>
        /// Defaults to an RTSP connection with no line, stream, frame rate or token.
        /// </summary>
        internal VcsStreamingGatewayCameraConfig(ushort cameraId) 
            :this(cameraId, 0, 0, 0, string.Empty, ConnectionType.Rtsp, null) { }

        internal VcsStreamingGatewayCameraConfig(ushort cameraId, ushort lineNumber, ushort streamNumber, ConnectionType connectionType) 
            :this(cameraId, lineNumber, streamNumber, 0, string.Empty, connectionType, null) { }

        /// <summary>
        /// ONVIF form: the token name and its type are set, and the numeric fields stay 0.
        /// </summary>
        internal VcsStreamingGatewayCameraConfig(ushort cameraId, string tokenName, ConnectionType connectionType, OnvifTokenType onvifTokenType) 
            :this(cameraId, 0, 0, 0, tokenName, connectionType, onvifTokenType) { }

        /// <summary>
        /// The JPEG form fixes the connection type to UdpUnicast and sets only the frame rate.
        /// </summary>
        internal VcsStreamingGatewayCameraConfig(ushort cameraId, ushort jpegFrameRate) 
            : this(cameraId, 0, 0, jpegFrameRate, string.Empty, ConnectionType.UdpUnicast, null) { }

        /// <summary>
        /// Every public-facing constructor funnels into this one, so all property defaults come
        /// from one place.
        /// </summary>
        private VcsStreamingGatewayCameraConfig(ushort cameraId, ushort lineNumber, ushort streamNumber, ushort jpegFrameRate, 
            string tokenName, ConnectionType connectionType, OnvifTokenType? onvifTokenType)
        {
            CameraId = cameraId;
            LineNumber = lineNumber;
            StreamNumber = streamNumber;
            JpegFrameRate = jpegFrameRate;
            TokenName = tokenName;
            ConnectionType = connectionType;
            OnvifTokenType = onvifTokenType;
        }

        public ushort CameraId { get; private set; }
        public string CameraName { get; set; }
        public ConnectionType ConnectionType { get; private set; }
        public OnvifTokenType? OnvifTokenType { get; set; }
        public ushort LineNumber { get; private set; }
        public ushort JpegFrameRate { get; private set; }
        public ushort StreamNumber { get; private set; }

        internal string ErrorMessage { get => errorMessages.ToString(); }

        /// <summary>
        /// Parses one camera group of groupLength bytes from a stream that may hold more data after
        /// it, and returns false on a fatal parse error.
        /// </summary>
        internal bool Assign(IRcpInputStream responsePayload, int groupLength)
        {
            bool errorOccured = false;
            // bytesToDecode is how much must remain once the group is consumed; with 30 bytes
            // available and a group length of 12, it is 18.
            int bytesToDecode = responsePayload.Available() - groupLength;
            // Resets the token type so that only a token tag found in this payload can set it.
            OnvifTokenType = null;
            errorMessages.Clear();
            // Continues while at least a 4-byte header still fits inside the group; in the example
            // above, it loops while 22 or more bytes remain.
            while (responsePayload.Available() >= (bytesToDecode + 4) && !errorOccured)
            {
                // The length counts its own 2 bytes and the 2-byte tag code, so a value-less tag
                // is 4 and anything smaller is malformed.
                int fullTagLength = responsePayload.ReadUShort();
                if (fullTagLength < 4)
                {
                    errorOccured = true;
                    errorMessages.AppendLine("Configuration tag parse error: Invalid length given for tag. Length must be at least 4 (Length + Tag Code fields)");
                    break;
                }

                int valueLength = fullTagLength - 4;
                ConfigTag foundTag = (ConfigTag)responsePayload.ReadUShort();
                // Checks the value against the end of the stream, not the end of the group; a
                // group overrun is caught after the loop.
                if (responsePayload.Available() < valueLength)
                {
                    errorOccured = true;
                    // Adding 4 reports the remaining length counted from before the header was
                    // read, to match the stated length.
                    errorMessages.AppendLine($"Configuration tag parse error: Unexpected end of payload. Tag: '{foundTag}', Expected length:{valueLength}, Remaining length: {responsePayload.Available() + 4}");
                    break;
                }

                bool hasOkStatus = true;
                switch (foundTag)
                {
                    case ConfigTag.CameraId:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out ushort newCameraId);
                        if (hasOkStatus)
                        {
                            CameraId = newCameraId;
                        }
                        break;
                    case ConfigTag.CameraConnectionType:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out ushort connectionType);
                        if (hasOkStatus)
                        {
                            ConnectionType = (ConnectionType)connectionType;
                        }
                        break;
                    case ConfigTag.OnvifProfileToken:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out string profileToken);
                        if (hasOkStatus)
                        {
                            TokenName = profileToken;
                            OnvifTokenType = VsgDataStructures.OnvifTokenType.Profile;
                        }
                        break;
                    case ConfigTag.OnvifVideoToken:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out string videoToken);
                        if (hasOkStatus)
                        {
                            TokenName = videoToken;
                            OnvifTokenType = VsgDataStructures.OnvifTokenType.Camera;
                        }
                        break;
                    case ConfigTag.RcpLineNumber:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out ushort lineNumber);
                        if (hasOkStatus)
                        {
                            LineNumber = lineNumber;
                        }
                        break;
                    case ConfigTag.RcpStreamNumber:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out ushort streamNumber);
                        if (hasOkStatus)
                        {
                            StreamNumber = streamNumber;
                        }
                        break;
                    case ConfigTag.JpegFrameRate:
                        hasOkStatus = responsePayload.ReadTagValue(valueLength, out ushort frameRate);
                        if (hasOkStatus)
                        {
                            JpegFrameRate = frameRate;
                        }
                        break;
                    // An unknown tag is recorded and its value skipped, but parsing continues, and
                    // the tag alone does not make Assign return false.
                    default:
                        errorMessages.AppendLine($"Configuration tag parse error: Invalid tag '{foundTag}' at camera.");
                        responsePayload.Skip(valueLength);
                        break;
                }
                // A value that failed to parse is fatal: the flag ends the loop after its bytes
                // are skipped.
                if(!hasOkStatus)
                {
                    errorOccured = true;
                    errorMessages.AppendLine($"Configuration tag parse error: Invalid value for tag '{foundTag}'.");
                    responsePayload.Skip(valueLength);
                }
            }

            // Sanity Checks
            if(responsePayload.Available() != bytesToDecode && !errorOccured)
            {
                // This is for corrupted payload. It may happen if the sent length also includes tag as in group case.
                errorOccured = true;
                // Reached when every tag parsed but the stream did not end exactly at the group
                // boundary; for example, a tag whose value crossed the boundary leaves fewer than
                // bytesToDecode bytes.
                errorMessages.AppendLine($"Configuration tag parse error: Tag '{ConfigTag.CameraGroup}' length error - Mismatch between group length and contents.");
            }

            return !errorOccured;
        }

        /// <summary>
        /// The camera ID and connection type are always written; the connection type is narrowed to
        /// a byte.
        /// </summary>
        internal void StreamToPayload(VcsStreamingGatewayOutStream payload, CameraProtocol cameraProtocol)
        {
            payload.WriteTagValue(ConfigTag.CameraId, CameraId);
            payload.WriteTagValue(ConfigTag.CameraConnectionType, (byte)ConnectionType);

            switch (cameraProtocol)
            {
                // ONVIF writes a token tag only when a token type is set, and which tag it uses
                // depends on whether that type is Profile or Camera.
                case CameraProtocol.Onvif:
                    if(OnvifTokenType == null)
                    {
                        break;
                    }
                    switch (OnvifTokenType.Value)
                    {
                        case VsgDataStructures.OnvifTokenType.Profile:
                            payload.WriteTagValue(ConfigTag.OnvifProfileToken, TokenName);
                            break;

                        case VsgDataStructures.OnvifTokenType.Camera:
                            payload.WriteTagValue(ConfigTag.OnvifVideoToken, TokenName);
                            break;
                        default:
                            break;
                    }                    
                    break;

                case CameraProtocol.Ixdalin:
                    // Line, stream and frame-rate values are cast to byte, so only the low 8 bits
                    // are written; for example, 300 is sent as 44.
                    payload.WriteTagValue(ConfigTag.RcpLineNumber, (byte)LineNumber);
                    payload.WriteTagValue(ConfigTag.RcpStreamNumber, (byte)StreamNumber);
                    break;
                case CameraProtocol.Jpeg:
                    payload.WriteTagValue(ConfigTag.JpegFrameRate, (byte)JpegFrameRate);
                    break;
                case CameraProtocol.Rtsp:
                    // Nothing belongs to this protocol.
                    break;
                default:
                    // An unrecognised protocol is only logged at debug level, so the payload
                    // carries just the two common tags.
                    Logger.Debug($"VSG Camera ID '{CameraId}' Invalid value for camera protocol. Value {cameraProtocol}");
                    break;
            }
        }
    }
}
