/*
 * Parses and writes one input entry of a device group, made of an input id and an input token
 * name. Assign runs the same length-tag-value loop as the device parser over groupLength bytes,
 * accepting InputId and OnvifInputToken tags. StreamToPayload writes those two tags back, and the
 * device's StreamToPayload wraps them in an InputGroup tag.
 */
using System.Text;

namespace Ixdalin.RcpProxy.VsgDataStructures
{
    public class VcsStreamingGatewayInputConfig
    {
        #region Private members

        /// <summary>
        /// Cleared on every Assign; the device parser copies its text into its own messages.
        /// </summary>
        private StringBuilder errorMessages = new StringBuilder();

        #endregion

        #region Constructor

        internal VcsStreamingGatewayInputConfig()
        {
        }

        /// <summary>
        /// Builds an input directly. The default constructor instead leaves InputTokenName null
        /// until Assign reads it.
        /// </summary>
        internal VcsStreamingGatewayInputConfig(ushort inputId, string inputTokenName)
        {
            this.InputId = inputId;
            this.InputTokenName = inputTokenName;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Device input token name
        /// </summary>
        public string InputTokenName { get; private set; }

        /// <summary>
        /// Device input id
        /// </summary>
        public ushort InputId { get; private set; }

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
            // payloadEnd marks where this group stops in the stream. For example, 50 bytes
            // available and groupLength 15 give 35, so the loop needs at least 39 bytes remaining
            // to read another header.
            var payloadEnd = responsePayload.Available() - groupLength;

            errorMessages.Clear();

            while (responsePayload.Available() >= (payloadEnd + 4) && !encounteredError)
            {
                var tagLength = responsePayload.ReadUShort();
                if (tagLength >= 4)
                {
                    var payloadLenght = tagLength - 4;
                    var configTagId = (ConfigTag)responsePayload.ReadUShort();

                    // A declared value longer than the bytes left ends parsing with an error. The
                    // reported remaining length adds back the 4 header bytes already read.
                    if (responsePayload.Available() >= payloadLenght)
                    {
                        var readOk = true;
                        switch (configTagId)
                        {
                            case ConfigTag.InputId:
                                readOk = responsePayload.ReadTagValue(payloadLenght, out ushort inputId);
                                if (readOk)
                                {
                                    this.InputId = inputId;
                                }
                                break;
                            case ConfigTag.OnvifInputToken:
                                readOk = responsePayload.ReadTagValue(payloadLenght, out string inputTokenName);
                                if (readOk)
                                {
                                    this.InputTokenName = inputTokenName;
                                }
                                break;
                            // Unknown tags are reported and skipped but do not fail the group.
                            default:
                                {
                                    errorMessages.AppendLine($"Configuration tag parse error: Invalid tag '{configTagId}' at camera.");
                                    responsePayload.Skip(payloadLenght);
                                }
                                break;
                        }
                        // A failed read consumed nothing, so the value bytes are skipped to keep
                        // the stream at the tag boundary.
                        if (!readOk)
                        {
                            encounteredError = true;
                            errorMessages.AppendLine($"Configuration tag parse error: Invalid value for tag '{configTagId}'.");
                            responsePayload.Skip(payloadLenght);
                        }
                    }
                    else
                    {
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

            // A clean loop must end exactly at payloadEnd. For example, a 6-byte InputId tag plus
            // a 9-byte token tag fill a 15-byte group, while leftover bytes fewer than a header
            // raise the mismatch error.
            if (responsePayload.Available() != payloadEnd && !encounteredError)
            {
                encounteredError = true;
                errorMessages.AppendLine($"Configuration tag parse error: Tag '{ConfigTag.InputGroup}' length error - Mismatch between group length and contents.\n");
            }

            return !encounteredError;
        }

        internal void StreamToPayload(VcsStreamingGatewayOutStream payload)
        {
            // InputId is always written as a 6-byte tag. A null or blank token is dropped by the
            // string overload, leaving just the id.
            payload.WriteTagValue(ConfigTag.InputId, this.InputId);
            payload.WriteTagValue(ConfigTag.OnvifInputToken, this.InputTokenName);
        }

        #endregion
    }
}
