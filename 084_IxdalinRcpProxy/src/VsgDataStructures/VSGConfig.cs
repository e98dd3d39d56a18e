/*
 * Parses and rebuilds one device's configuration in a length-tag-value byte format. Each tag is a
 * 2-byte length that counts the 4 header bytes, then a 2-byte tag code, then the value. Assign
 * reads a device group from an IRcpInputStream, filling scalar settings and handing camera, input
 * and relay groups to their own config classes, whose Assign methods run the same loop.
 * StreamToPayload writes the settings back through VcsStreamingGatewayOutStream, nesting each
 * child's bytes as a group tag. The extension methods supply the length-checked readers, raw tag
 * writers and a bounded Skip, and parse problems are collected as text in ErrorMessage.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Ixdalin.RcpProxy.VsgDataStructures;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    public class VcsStreamingGatewayEncoderConfig
    {
        #region Private members

        /// <summary>
        /// Collects parse messages from this group and its children; it is cleared at the start of
        /// each Assign.
        /// </summary>
        private readonly StringBuilder errorMessages = new StringBuilder();
        /// <summary>
        /// Backing lists for the read-only Cameras, Inputs and Relays views. They are filled by
        /// Assign or the Add methods and emptied when Assign starts.
        /// </summary>
        private readonly List<VcsStreamingGatewayCameraConfig> cameraConfigs = new List<VcsStreamingGatewayCameraConfig>();
        private readonly List<VcsStreamingGatewayInputConfig> inputConfigs = new List<VcsStreamingGatewayInputConfig>();
        private readonly List<VcsStreamingGatewayRelayConfig> relayConfigs = new List<VcsStreamingGatewayRelayConfig>();

        #endregion

        #region Constructors

        internal VcsStreamingGatewayEncoderConfig()
        {
        }

        /// <summary>
        /// Builds a device with every setting given, so it is marked configured and StreamToPayload
        /// writes all of its tags.
        /// </summary>
        internal VcsStreamingGatewayEncoderConfig(ushort deviceId, string deviceName, string deviceUrl, CameraProtocol cameraProtocol)
        {
            this.DeviceId = deviceId;
            this.DeviceName = deviceName;
            this.DeviceUrl = deviceUrl;
            this.CameraProtocol = cameraProtocol;
            IsConfigured = true;
        }

        #endregion

        #region Public properties

		/// <summary>
        /// Read-only list of cameras in device
        /// </summary>
		public IReadOnlyList<VcsStreamingGatewayCameraConfig> Cameras
        {
            get
            {
				return this.cameraConfigs;
            }
        }

        /// <summary>
        /// Read-only list of input config
        /// </summary>
        public IReadOnlyList<VcsStreamingGatewayInputConfig> Inputs
        {
            get
            {
                return this.inputConfigs;
            }
        }

        /// <summary>
        /// Read-only list of relay config
        /// </summary>
        public IReadOnlyList<VcsStreamingGatewayRelayConfig> Relays
        {
            get
            {
                return this.relayConfigs;
            }
        }

        /// <summary>
        /// Device configuration id read from device
        /// </summary>
        public ushort DeviceId { get; internal set; }

        /// <summary>
        /// String containing, user given, device name
        /// </summary>
        public string DeviceName { get; private set; } = string.Empty;

        /// <summary>
        /// String containing the IP URL address to the device
        /// </summary>
        public string DeviceUrl { get; private set; } = string.Empty;

        /// <summary>
        /// The interface protocol to use when connecting to camera
        /// </summary>
        public CameraProtocol CameraProtocol { get; private set; }

        /// <summary>
        /// Returns true if onvif device event subscription enabled
        /// </summary>
        public bool IsOnvifEventSubscriptionEnabled { get; internal set; }

        /// <summary>
        /// Profile to use @ device used with Local Mapping functionality
        /// </summary>
        public DeviceProfile DeviceProfile { get; internal set; } = DeviceProfile.ProfileT;

        /// <summary>
        /// Get error messages
        /// </summary>
		internal string ErrorMessage
        {
            // Holds one line per message, from this level and from nested groups.
            get { return errorMessages.ToString(); }
        }

        /// <summary>
        /// Check if device is configured
        /// </summary>
        internal bool IsConfigured { get; set; }

        #endregion

        #region Internal methods

        /// <summary>
        /// Parses groupLength bytes of a device group from the stream's current position and
        /// returns false on any parse error. For example, with 100 bytes available and groupLength
        /// 20, payloadEnd is 80. The loop then runs while at least 84 bytes remain, which leaves
        /// room for another 4-byte header inside the group.
        /// </summary>
        internal bool Assign(IRcpInputStream responsePayload, int groupLength)
        {
            var encounteredError = false;
            var payloadEnd = responsePayload.Available() - groupLength;
            // Earlier results are discarded so a repeated Assign reflects only the new payload.
            // The device starts as configured unless the DeviceId check below decides otherwise.
            errorMessages.Clear();
            cameraConfigs.Clear();
            inputConfigs.Clear();
            relayConfigs.Clear();
            IsConfigured = true;

            // Stops at the first error, so any later tags are left unread.
            while (responsePayload.Available() >= (payloadEnd + 4) && !encounteredError)
            {
                var tagLength = responsePayload.ReadUShort();
                // A length below 4 cannot even cover its own header, so it ends parsing with an
                // error.
                if (tagLength >= 4)
                {
                    var payloadLenght = tagLength - 4;
                    var configTagId = (ConfigTag)responsePayload.ReadUShort();
                    // A group of exactly 6 bytes that begins with DeviceId holds only that tag (4
                    // header bytes plus a 2-byte id), and this marks the device as not configured.
                    // StreamToPayload writes this same shape for an unconfigured device.
                    if (groupLength == 6 && configTagId == ConfigTag.DeviceId)
                    {
                        IsConfigured = false;
                    }

                    if (responsePayload.Available() >= payloadLenght)
                    {
                        var readOk = true;
                        switch (configTagId)
                        {
                            case ConfigTag.DeviceId:
                                // Accepts a 1- or 2-byte value. On failure the id keeps its
                                // previous value and the shared !readOk branch below reports it.
                                readOk = responsePayload.ReadTagValue(payloadLenght, out ushort deviceId);
                                if (readOk)
                                {
                                    this.DeviceId = deviceId;
                                }
                                break;

                            case ConfigTag.DeviceName:
                                // A name that fails to read (zero length or over 1024 bytes) is
                                // replaced by an empty string. Since readOk stays true, it does
                                // not stop parsing.
                                if (responsePayload.ReadTagValue(payloadLenght, out string deviceName))
                                {
                                    this.DeviceName = deviceName;
                                }
                                else
                                {
                                    this.DeviceName = string.Empty;
                                }
                                break;

                            case ConfigTag.DeviceUrl:
                                readOk = responsePayload.ReadTagValue(payloadLenght, out string deviceUrl);
                                if (readOk)
                                {
                                    this.DeviceUrl = deviceUrl;
                                }
                                break;

                            case ConfigTag.DeviceProtocol:
                                // Read as 1 or 2 bytes, while StreamToPayload writes the protocol
                                // as a single byte.
                                readOk = responsePayload.ReadTagValue(payloadLenght, out ushort protocol);
                                if (readOk)
                                {
                                    this.CameraProtocol = (CameraProtocol)protocol;
                                }
                                break;

                            case ConfigTag.SubscribeToEvent:
                                readOk = responsePayload.ReadTagValue(payloadLenght, out Byte subscribeValue);
                                if (readOk)
                                {
                                    // Only the byte 0x01 enables the subscription; any other value
                                    // disables it.
                                    IsOnvifEventSubscriptionEnabled = (subscribeValue == 0x01);
                                }
                                break;
                            case ConfigTag.ProfileToUse:
                                // Read as a single byte and cast to DeviceProfile.
                                readOk = responsePayload.ReadTagValue(payloadLenght, out Byte useProfile);
                                if (readOk)
                                {
                                    this.DeviceProfile = (DeviceProfile)useProfile;
                                }
                                break;
                            case ConfigTag.CameraGroup:
                                // The child's Assign consumes the group's payloadLenght bytes. A
                                // camera is kept only when parsed successfully, and a failure
                                // stops the device loop. The child's messages are copied here
                                // either way.
                                var cameraConfig = new VcsStreamingGatewayCameraConfig();
                                if (cameraConfig.Assign(responsePayload, payloadLenght))
                                {
                                    cameraConfigs.Add(cameraConfig);
                                }
                                else
                                {
                                    encounteredError = true;
                                }

                                string camErrMsg = cameraConfig.ErrorMessage;
                                if (!string.IsNullOrWhiteSpace(camErrMsg))
                                {
                                    errorMessages.AppendLine(camErrMsg);
                                }
                                break;

                            case ConfigTag.InputGroup:
                                // Same pattern as the camera group, for an input.
                                var inputConfig = new VcsStreamingGatewayInputConfig();
                                if (inputConfig.Assign(responsePayload, payloadLenght))
                                {
                                    this.inputConfigs.Add(inputConfig);
                                }
                                else
                                {
                                    encounteredError = true;
                                }

                                string inputErrMsg = inputConfig.ErrorMessage;
                                if (!string.IsNullOrWhiteSpace(inputErrMsg))
                                {
                                    errorMessages.AppendLine(inputErrMsg);
                                }
                                break;

                            case ConfigTag.RelayGroup:
                                // Same pattern, for a relay.
                                var relayConfig = new VcsStreamingGatewayRelayConfig();
                                if (relayConfig.Assign(responsePayload, payloadLenght))
                                {
                                    this.relayConfigs.Add(relayConfig);
                                }
                                else
                                {
                                    encounteredError = true;
                                }

                                string relayErrMsg = relayConfig.ErrorMessage;
                                if (!string.IsNullOrWhiteSpace(relayErrMsg))
                                {
                                    errorMessages.AppendLine(relayErrMsg);
                                }
                                break;

                            default:
                                {
                                    // An unknown tag is reported and skipped by its declared
                                    // length without setting encounteredError, so parsing goes on
                                    // with the next tag.
                                    errorMessages.AppendLine($"Configuration tag parse error: Invalid tag '{configTagId}' at device.");
                                    responsePayload.Skip(payloadLenght);
                                }
                                break;
                        }
                        // The readers used above consume nothing when they fail, so the value is
                        // skipped here to leave the stream at the end of this tag.
                        if (!readOk)
                        {
                            encounteredError = true;
                            errorMessages.AppendLine($"Configuration tag parse error: Invalid value for tag '{configTagId}'.");
                            responsePayload.Skip(payloadLenght);
                        }
                    }
                }
                else
                {
                    encounteredError = true;
                    errorMessages.AppendLine("Configuration tag parse error: Invalid length given for tag. Length must be at least 4 (Length + Tag Code fields).");
                }
            }

            // After a clean loop the stream must sit exactly at payloadEnd. A leftover of 1 to 3
            // bytes (too short for a header) or an overrun past the group both count as a length
            // mismatch.
            if (responsePayload.Available() != payloadEnd && !encounteredError)
            {
                encounteredError = true;
                errorMessages.AppendLine($"Configuration tag parse error: Tag '{ConfigTag.DeviceGroup}' length error - Mismatch between group length and contents");
            }

            return !encounteredError;
        }

        internal void StreamToPayload(VcsStreamingGatewayOutStream payload)
        {
            // A device whose DeviceId is 0 writes no tags at all.
            if (this.DeviceId == 0)
            {
                return;
            }

            // Written as a 6-byte tag through the ushort overload. It is the only tag for an
            // unconfigured device, matching the 6-byte case Assign detects.
            payload.WriteTagValue(ConfigTag.DeviceId, this.DeviceId);

            if (IsConfigured)
            {
                // The string overload drops empty or blank names and URLs, so those tags may be
                // absent.
                payload.WriteTagValue(ConfigTag.DeviceName, this.DeviceName);
                payload.WriteTagValue(ConfigTag.DeviceUrl, this.DeviceUrl);
                // Protocol goes out as one byte in a 5-byte tag, and the subscription flag as 1 or
                // 0.
                payload.WriteTagValue(ConfigTag.DeviceProtocol, (byte)this.CameraProtocol);
                payload.WriteTagValue(ConfigTag.SubscribeToEvent, (byte)(IsOnvifEventSubscriptionEnabled ? 1 : 0));

                foreach (var cameraConfig in this.Cameras)
                {
                    // Each child is first written into its own stream so its byte count is known,
                    // then wrapped as one group tag whose length is that count plus 4. A child
                    // that produced no bytes is dropped by the byte[] overload.
                    var cameraPayload = new VcsStreamingGatewayOutStream();
                    // Cameras receive the device's protocol when writing.
                    cameraConfig.StreamToPayload(cameraPayload, this.CameraProtocol);
                    payload.WriteTagValue(ConfigTag.CameraGroup, cameraPayload.GetPayload());
                }

                foreach (var inputConfig in this.Inputs)
                {
                    var inputPayload = new VcsStreamingGatewayOutStream();
                    inputConfig.StreamToPayload(inputPayload);

                    payload.WriteTagValue(ConfigTag.InputGroup, inputPayload.GetPayload());
                }

                foreach (var relayConfig in this.Relays)
                {
                    var relayPayload = new VcsStreamingGatewayOutStream();
                    relayConfig.StreamToPayload(relayPayload);

                    payload.WriteTagValue(ConfigTag.RelayGroup, relayPayload.GetPayload());
                }
            }
        }

        /// <summary>
        /// Appends to the list that Cameras exposes; a later Assign clears it.
        /// </summary>
        internal void AddCameraConfig(VcsStreamingGatewayCameraConfig cameraConfig)
        {
            this.cameraConfigs.Add(cameraConfig);
        }

        internal void AddRelayConfig(VcsStreamingGatewayRelayConfig relayConfig)
        {
            this.relayConfigs.Add(relayConfig);
        }

        internal void AddInputConfig(VcsStreamingGatewayInputConfig inputConfig)
        {
            this.inputConfigs.Add(inputConfig);
        }

        #endregion
    }

    /// <summary>
    /// Extension methods shared by the group parsers. Each ReadTagValue overload checks the
    /// declared value length first, and when the length does not fit it returns false without
    /// reading and leaves the out value at its default.
    /// </summary>
    internal static class VcsStreamingGatewayExtensionMethods
    {
        #region Private members

        /// <summary>
        /// Used only by the byte[] writer to log rejected values.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(VcsStreamingGatewayExtensionMethods));

        #endregion

        #region Internal methods

        public static bool ReadConfigurationMode(this IRcpInputStream responsePayload, int length, out ConfigurationMode configurationMode)
        {
            // Complete is the result whenever false is returned. With length 1 the octet is
            // consumed even when a value above 1 is rejected.
            configurationMode = ConfigurationMode.Complete;

            if (length == 1)
            {
                ushort modeValue = responsePayload.ReadOctet();
                if (modeValue <= 1)
                {
                    configurationMode = (ConfigurationMode)(byte)modeValue;
                    return true;
                }
            }

            return false;
        }

        public static bool ReadTagValue(this IRcpInputStream responsePayload, int length, out byte value)
        {
            value = 0;

            if (length == 1)
            {
                value = responsePayload.ReadOctet();
                return true;
            }

            return false;
        }

        /// <summary>
        /// A 1-byte value is widened, so both 0x05 and 0x0005 yield 5; any other length reads
        /// nothing.
        /// </summary>
        public static bool ReadTagValue(this IRcpInputStream responsePayload, int length, out ushort value)
        {
            value = 0;

            if (length == 1)
            {
                value = responsePayload.ReadOctet();
                return true;
            }
            else if (length == 2)
            {
                value = responsePayload.ReadUShort();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts 1 to 1024 bytes; 0 or more than 1024 reads nothing and leaves an empty string.
        /// </summary>
        public static bool ReadTagValue(this IRcpInputStream responsePayload, int length, out string value)
        {
            value = string.Empty;

            if (length <= 1024 && length > 0)
            {
                value = responsePayload.ReadFixedSizeString(length);
                return true;
            }

            return false;
        }

        public static void WriteTagValue(this IRcpOutputStream payload, ConfigTag configTag, byte value)
        {
            // 5 = 2 length bytes + 2 tag bytes + 1 value byte.
            ushort length = 5;

            payload.WriteUShort(length);

            // Write TAG
            payload.WriteUShort((ushort)configTag);

            payload.WriteOctet(value);
        }

        public static void WriteTagValue(this IRcpOutputStream payload, ConfigTag configTag, byte[] value)
        {
            // Null, empty or over-long values are only logged at debug level, so the tag is
            // silently omitted.
            if (value == null || value.Length == 0 || value.Length > VcsStreamingGatewayOutStream.MaxTagValueLength)
            {
                Logger.Debug($"Parameter {nameof(value)} is null or have out of range length. Range (1 to {VcsStreamingGatewayOutStream.MaxTagValueLength})");
                return;
            }

            // The length field counts the 4 header bytes too; for example, a 10-byte value gives
            // length 14.
            ushort length = (ushort)(value.Length + 4);
            payload.WriteUShort(length);

            // Write TAG
            payload.WriteUShort((ushort)configTag);

            payload.Write(value, 0, value.Length);
        }

        /// <summary>
        /// Stops early once no bytes remain, so it never reads past the end.
        /// </summary>
        public static void Skip(this IRcpInputStream responsePayload, int length)
        {
            // A length of zero or below reads nothing.
            for (int i = 0; i < length && responsePayload.Available() > 0; i++)
            {
                responsePayload.ReadOctet();
            }
        }
        #endregion
    }
}
