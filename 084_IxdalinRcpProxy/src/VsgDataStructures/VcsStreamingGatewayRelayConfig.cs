/*
 * Parses and writes one relay entry of a device group, made of a relay id and a relay token name.
 * Assign walks groupLength bytes of length-tag-value entries from the stream, accepting RelayId
 * and OnvifRelayToken. StreamToPayload writes them back for the device to wrap in a RelayGroup
 * tag. The device's Assign collects ErrorMessage after each call.
 */
using System.Text;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    public class VcsStreamingGatewayRelayConfig
    {
        #region Private members

        private StringBuilder errorMessages = new StringBuilder();
        /// <summary>
        /// Backing field for the read-only RelayId, set only by the constructor and Assign.
        /// </summary>
        private ushort relayId;

        #endregion

        #region Constructor

        internal VcsStreamingGatewayRelayConfig()
        {
        }

        /// <summary>
        /// Builds a relay directly. The default constructor instead leaves RelayTokenName null and
        /// the id 0 until Assign runs.
        /// </summary>
        internal VcsStreamingGatewayRelayConfig(ushort relayId, string relayTokenName)
        {
            this.relayId = relayId;
            this.RelayTokenName = relayTokenName;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Device relay token
        /// </summary>
        public string RelayTokenName { get; private set; }

        /// <summary>
        /// Relay id
        /// </summary>
        public ushort RelayId
        {
            get
            {
                return relayId;
            }
        }

        /// <summary>
        /// Get error messages
        /// </summary>
		internal string ErrorMessage
        {
            get { return errorMessages.ToString(); }
        }

        #endregion


        #region Internal methods

        internal bool Assign(IRcpInputStream responsePayload, int groupLength)
        {
            var encounteredError = false;
            // Everything between the current position and payloadEnd belongs to this relay group.
            // The loop continues while a full 4-byte header still fits before it.
            var payloadEnd = responsePayload.Available() - groupLength;

            errorMessages.Clear();

            while (responsePayload.Available() >= (payloadEnd + 4) && !encounteredError)
            {
                var tagLength = responsePayload.ReadUShort();
                // A length under 4 cannot cover the header, so it fails the group.
                if (tagLength >= 4)
                {
                    var payloadLenght = tagLength - 4;
                    var configTagId = (ConfigTag)responsePayload.ReadUShort();

                    if (responsePayload.Available() >= payloadLenght)
                    {
                        var readOk = true;
                        switch (configTagId)
                        {
                            case ConfigTag.RelayId:
                                // The id may be 1 or 2 bytes. The local shadows the field, so the
                                // field is assigned through this.
                                readOk = responsePayload.ReadTagValue(payloadLenght, out ushort relayId);
                                if (readOk)
                                {
                                    this.relayId = relayId;
                                }
                                break;
                            case ConfigTag.OnvifRelayToken:
                                readOk = responsePayload.ReadTagValue(payloadLenght, out string inputTokenName);
                                if (readOk)
                                {
                                    this.RelayTokenName = inputTokenName;
                                }
                                break;
                            // Unknown tags add a message and are skipped but leave the group
                            // valid.
                            default:
                                {
                                    errorMessages.AppendLine($"Configuration tag parse error: Invalid tag '{configTagId}' at camera.\n");
                                    responsePayload.Skip(payloadLenght);
                                }
                                break;
                        }
                        // Failed readers leave the value unread, so it is skipped here to stay
                        // aligned on the tag end.
                        if (!readOk)
                        {
                            encounteredError = true;
                            errorMessages.AppendLine($"Configuration tag parse error: Invalid value for tag '{configTagId}'.\n");
                            responsePayload.Skip(payloadLenght);
                        }
                    }
                    else
                    {
                        // A value running past the remaining bytes fails the group. The message
                        // adds back the 4 header bytes already consumed.
                        encounteredError = true;
                        errorMessages.AppendLine($"Configuration tag parse error: Unexpected end of payload. Tag: '{configTagId}', Expected length:{payloadLenght}, Remaining length: {responsePayload.Available() + 4}");
                    }
                }
                else
                {
                    encounteredError = true;
                    errorMessages.AppendLine("Configuration tag parse error: Invalid length given for tag. Length must be at least 4 (Length + Tag Code fields)");
                }
            }

            // A clean loop must stop exactly at payloadEnd. Stray bytes fewer than a header, or an
            // overrun, count as a length mismatch.
            if (responsePayload.Available() != payloadEnd && !encounteredError)
            {
                encounteredError = true;
                errorMessages.AppendLine($"Configuration tag parse error: Tag '{ConfigTag.RelayGroup}' length error - Mismatch between group length and contents.");
            }

            return !encounteredError;
        }

        internal void StreamToPayload(VcsStreamingGatewayOutStream payload)
        {
            // The id always goes out as a 6-byte tag; a null or blank token writes no tag.
            payload.WriteTagValue(ConfigTag.RelayId, this.RelayId);
            payload.WriteTagValue(ConfigTag.OnvifRelayToken, this.RelayTokenName);
        }

        #endregion
    }
}
