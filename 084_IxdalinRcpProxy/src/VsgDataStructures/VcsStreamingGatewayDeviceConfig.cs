/*
 * Models a whole streaming-gateway device configuration as a set of encoder entries keyed by
 * device ID, plus a configuration mode. Assign parses a root-level tag-length-value payload and
 * hands each device group to an encoder parser. It merges their error text and sets AssignSuccess.
 * The Add methods and the factory build a configuration in code, and StreamToPayload writes it
 * back as nested tags. In Complete mode the factory fills in the device slots ahead of time, and
 * the Add methods may only replace those slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    public class VcsStreamingGatewayDeviceConfig : IRcpInputStreamAssignable
    {
        internal const int MAXSTRINGLENGTH = 1024;

        /// <summary>
        /// One entry per device ID; adding the same ID again replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<ushort, VcsStreamingGatewayEncoderConfig> encoders = new Dictionary<ushort, VcsStreamingGatewayEncoderConfig>();
        private StringBuilder errorMessages = new StringBuilder();

        /// <summary>
        /// A null AssignSuccess means no parse result exists yet; Assign also resets it to null
        /// while it runs.
        /// </summary>
        public VcsStreamingGatewayDeviceConfig()
        {
            AssignSuccess = null;
        }

        internal VcsStreamingGatewayDeviceConfig(bool assignSuccess)
        {
            AssignSuccess = assignSuccess;
        }

        public ConfigurationMode ConfigurationMode { get; internal set; }
        public bool? AssignSuccess { get; private set; }

        public string ErrorMessage { get => errorMessages.ToString(); }

        /// <summary>
        /// Exposes only encoders marked as configured, as a new list on every get, so the
        /// placeholders the factory adds stay hidden.
        /// </summary>
        public IReadOnlyList<VcsStreamingGatewayEncoderConfig> Encoders { get => encoders.Values.Where(e => e.IsConfigured).ToList(); }

        /// <summary>
        /// Rebuilds the whole configuration from the payload and sets AssignSuccess to true only
        /// when there was no fatal error and the mode is Complete.
        /// </summary>
        public void Assign(IRcpInputStream responsePayload)
        {
            bool errorOccured = false;
            this.AssignSuccess = null;
            ConfigurationMode configMode = ConfigurationMode.Complete;

            // Clear stale data, if any.
            this.encoders.Clear();
            this.errorMessages.Clear();

            // A null or empty payload sets the error flag, and the loop condition checks that flag
            // first, so a null stream is never read.
            if (responsePayload == null || responsePayload.Available() == 0)
            {
                errorOccured = true;
                errorMessages.AppendLine($"Configuration tag parse error: payload is null or empty.");
            }
            // Each root tag needs a 4-byte header; 1 to 3 trailing bytes are left unread without
            // an error.
            while (!errorOccured && responsePayload.Available() >= 4)
            {
                int lengthValue = responsePayload.ReadUShort();

                // Above line reads the first 2 bytes for the length included (again) which contains both the length of the length-field itself and the length of the value(s) in the tag.
                if (lengthValue < 4)
                {
                    errorOccured = true;
                    errorMessages.AppendLine("Configuration tag parse error: Invalid length given for tag. Length must be at least 4 (Length + Tag Code fields).");
                    break;
                }

                // The value size leaves out the 4 header bytes; for example, a length of 10 means
                // a 6-byte value.
                int noOfBytes = lengthValue - 4;

                ConfigTag holdTag = (ConfigTag)responsePayload.ReadUShort();

                if (responsePayload.Available() < noOfBytes)
                {
                    errorOccured = true;
                    errorMessages.AppendLine($"Configuration tag parse error: Unexpected end of payload. Tag: '{holdTag}', Expected length: {lengthValue}, Remaining length: {responsePayload.Available() + 4}.");
                    break;
                }

                switch (holdTag)
                {
                    case ConfigTag.ConfigurationMode:
                        // A mode value that fails to parse adds a message and skips the bytes, but
                        // does not stop the loop or set the error flag here.
                        if (!responsePayload.ReadConfigurationMode(noOfBytes, out configMode))
                        {
                            errorMessages.AppendLine($"Configuration tag parse error: Invalid value for tag {holdTag}.");
                            responsePayload.Skip(noOfBytes);
                        }
                        break;
                    case ConfigTag.DeviceGroup:
                        // The group's value length is passed as the encoder's group length, so the
                        // encoder parses exactly its own bytes from the shared stream.
                        VcsStreamingGatewayEncoderConfig encoder = new VcsStreamingGatewayEncoderConfig();
                        if (!encoder.Assign(responsePayload, noOfBytes))
                        {
                            // A failed group stops the loop and is not stored, but its messages
                            // are still merged below.
                            errorOccured = true;
                        }
                        else
                        {
                            encoders[encoder.DeviceId] = encoder;
                        }
                        string encoderErrorMessage = encoder.ErrorMessage;
                        if (!string.IsNullOrWhiteSpace(encoderErrorMessage))
                        {
                            errorMessages.AppendLine(encoderErrorMessage);
                        }
                        break;

                    default:
                        // Unknown root tags are noted and skipped, and parsing goes on.
                        errorMessages.AppendLine($"Configuration tag parse error: Invalid tag '{holdTag}' at root");
                        responsePayload.Skip(noOfBytes);
                        break;
                }
            }

            // If no mode tag appeared, configMode keeps its Complete default; any other mode marks
            // the parse as failed.
            this.ConfigurationMode = configMode;
            if(this.ConfigurationMode != ConfigurationMode.Complete)
            {
                errorOccured = true;
                errorMessages.AppendLine("Configuration is expected with Complete tag but received as Partial.");
            }
            this.AssignSuccess = !errorOccured;
        }

        /// <summary>
        /// Writes the mode tag first, then one DeviceGroup tag per stored encoder, including
        /// unconfigured placeholders, with each encoder's tags built in a separate stream and
        /// nested as the group value.
        /// </summary>
        public void StreamToPayload(IRcpOutputStream payload)
        {
            payload.WriteTagValue(ConfigTag.ConfigurationMode, (byte)this.ConfigurationMode);
            foreach (VcsStreamingGatewayEncoderConfig encoder in this.encoders.Values)
            {
                VcsStreamingGatewayOutStream tagData = new VcsStreamingGatewayOutStream();
                encoder.StreamToPayload(tagData);
                payload.WriteTagValue(ConfigTag.DeviceGroup, tagData.GetPayload());
            }
        }

        /// <summary>
        /// Complete mode requires a positive device count and pre-creates empty entries for IDs 1
        /// through that count. A count of 3 gives slots 1, 2 and 3, and any other mode starts with
        /// no entries.
        /// </summary>
        public static VcsStreamingGatewayDeviceConfig CreateStreamingGatewayDeviceConfig(ConfigurationMode mode, int maxEncoderDevice = 0)
        {
            if (mode == ConfigurationMode.Complete && maxEncoderDevice <= 0)
            {
                throw new ArgumentException("Max encoder devices should be greater than '0' for complete configuration.", nameof(maxEncoderDevice));
            }
            VcsStreamingGatewayDeviceConfig streamingGateway = new VcsStreamingGatewayDeviceConfig { ConfigurationMode = mode };
            if (streamingGateway.ConfigurationMode == ConfigurationMode.Complete)
            {
                for (ushort deviceId = 1; deviceId <= maxEncoderDevice; deviceId++)
                {
                    var config = new VcsStreamingGatewayEncoderConfig { DeviceId = deviceId };
                    streamingGateway.encoders[deviceId] = config;
                }
            }
            return streamingGateway;
        }

        /// <summary>
        /// In Complete mode the ID must be one of the pre-created slots, or
        /// ArgumentOutOfRangeException is thrown; the whole slot is then replaced with an
        /// Ixdalin-protocol encoder.
        /// </summary>
        public void AddRcppDeviceConfig(ushort deviceId, string deviceName, string deviceUrl, IEnumerable<VsgRcppCameraConfig> cameras, ConnectionType connectionType)
        {
            if(ConfigurationMode == ConfigurationMode.Complete && !encoders.ContainsKey(deviceId))
            {
                throw new ArgumentOutOfRangeException(nameof(deviceId));
            }

            VcsStreamingGatewayEncoderConfig encoderConfig = new VcsStreamingGatewayEncoderConfig(deviceId, deviceName, deviceUrl, cameraProtocol: CameraProtocol.Ixdalin);
            foreach (VsgRcppCameraConfig cameraConfig in cameras)
            {
                // Every camera on the device gets the same connection type, with the line and
                // stream numbers taken from its source entry.
                VcsStreamingGatewayCameraConfig streamingCameraConfig = new VcsStreamingGatewayCameraConfig(cameraConfig.CameraId, cameraConfig.LineNumber, cameraConfig.StreamNumber, connectionType);
                encoderConfig.AddCameraConfig(streamingCameraConfig);
            }

            encoders[deviceId] = encoderConfig;
        }

        /// <summary>
        /// Builds an ONVIF encoder with cameras, inputs and relays from the three sequences and the
        /// event-subscription setting, under the same slot rule as the other Add methods.
        /// </summary>
        public void AddOnvifDeviceConfig(ushort deviceId, string deviceName, string deviceUrl, IEnumerable<VsgOnvifCameraConfig> cameras, 
            IEnumerable<VsgOnvifIO> inputs, IEnumerable<VsgOnvifIO> relays, bool subscribeToEvents, ConnectionType connectionType)
        {
            if (ConfigurationMode == ConfigurationMode.Complete && !encoders.ContainsKey(deviceId))
            {
                throw new ArgumentOutOfRangeException(nameof(deviceId));
            }

            VcsStreamingGatewayEncoderConfig encoderConfig = new VcsStreamingGatewayEncoderConfig(deviceId, deviceName, deviceUrl,
                cameraProtocol: CameraProtocol.Onvif)
            {
                IsOnvifEventSubscriptionEnabled = subscribeToEvents,
            };
            foreach (VsgOnvifCameraConfig onvifCamera in cameras)
            {
                VcsStreamingGatewayCameraConfig streamingCameraConfig = new VcsStreamingGatewayCameraConfig(onvifCamera.CameraId, onvifCamera.TokenName, connectionType, onvifCamera.TokenType);
                encoderConfig.AddCameraConfig(streamingCameraConfig);
            }
            foreach (VsgOnvifIO input in inputs)
            {
                VcsStreamingGatewayInputConfig streamingGatewayIO = new VcsStreamingGatewayInputConfig(input.Id, input.TokenName);
                encoderConfig.AddInputConfig(streamingGatewayIO);
            }
            foreach (VsgOnvifIO relay in relays)
            {
                VcsStreamingGatewayRelayConfig streamingGatewayIO = new VcsStreamingGatewayRelayConfig(relay.Id, relay.TokenName);
                encoderConfig.AddRelayConfig(streamingGatewayIO);
            }

            encoders[deviceId] = encoderConfig;
        }

        /// <summary>
        /// A JPEG device carries exactly one camera, which has only an ID and a frame rate.
        /// </summary>
        public void AddJpegDeviceConfig(ushort deviceId, string deviceName, string deviceUrl, ushort cameraId, ushort frameRate)
        {
            if (ConfigurationMode == ConfigurationMode.Complete && !encoders.ContainsKey(deviceId))
            {
                throw new ArgumentOutOfRangeException(nameof(deviceId));
            }

            VcsStreamingGatewayEncoderConfig encoderConfig = new VcsStreamingGatewayEncoderConfig(deviceId, deviceName, deviceUrl, CameraProtocol.Jpeg);
            VcsStreamingGatewayCameraConfig streamingCameraConfig = new VcsStreamingGatewayCameraConfig(cameraId, frameRate);
            encoderConfig.AddCameraConfig(streamingCameraConfig);

            encoders[deviceId] = encoderConfig;
        }

        /// <summary>
        /// An RTSP device carries exactly one camera with only an ID, using the RTSP defaults.
        /// </summary>
        public void AddRtspDeviceConfig(ushort deviceId, string deviceName, string deviceUrl, ushort cameraId)
        {
            if (ConfigurationMode == ConfigurationMode.Complete && !encoders.ContainsKey(deviceId))
            {
                throw new ArgumentOutOfRangeException(nameof(deviceId));
            }

            VcsStreamingGatewayEncoderConfig encoderConfig = new VcsStreamingGatewayEncoderConfig(deviceId, deviceName, deviceUrl, CameraProtocol.Rtsp);
            VcsStreamingGatewayCameraConfig streamingCameraConfig = new VcsStreamingGatewayCameraConfig(cameraId);
            encoderConfig.AddCameraConfig(streamingCameraConfig);

            encoders[deviceId] = encoderConfig;
        }

        /// <summary>
        /// Stores a ready-made encoder. Null throws, device ID 0 is rejected, and in Complete mode
        /// the ID must already have a slot.
        /// </summary>
        internal void AddEncoder(VcsStreamingGatewayEncoderConfig encoder)
        {
            if (encoder == null)
            {
                throw new ArgumentNullException(nameof(encoder));
            }
            if (encoder.DeviceId <= 0 || (ConfigurationMode == ConfigurationMode.Complete && !encoders.ContainsKey(encoder.DeviceId)))
            {
                throw new ArgumentOutOfRangeException(nameof(encoder));
            }
            encoders[encoder.DeviceId] = encoder;
        }
    }
}
