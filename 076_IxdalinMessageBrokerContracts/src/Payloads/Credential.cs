/*
 * Mutable credential payload with settable properties and no constructor checks, so the Required
 * attribute on Id takes effect only when a DataAnnotations validator runs, not on assignment.
 */
using System;
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class Credential
    {
        [System.ComponentModel.DataAnnotations.Required]
        public string Id { get; set; }

        public CardUsageType UsageType { get; set; }

        public string CredentialHolderId { get; set; }

        public string CardNumber { get; set; }

        public byte[] CodeData { get; set; }

        public DateTimeOffset? ValidFrom { get; set; }

        public DateTimeOffset? ValidUntil { get; set; }

        public DateTimeOffset? CollectTime { get; set; }

        public CardTechnologyType TechnologyType { get; set; }

        public CardDataType DataType { get; set; }

        public int NumberOfBits { get; set; }

        public bool PinLocked { get; set; }

        /// <summary>
        /// Link back to the holder; CredentialHolderId holds the same link as a plain id, and
        /// nothing here keeps the two in step.
        /// </summary>
        public CredentialHolder CredentialHolder { get; set; }

        public string DivisionId { get; set; }

        [Obsolete("Properties are available as real properties.")]
        public IDictionary<string, string> Properties { get; set; }
    }
}
