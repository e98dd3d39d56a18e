/*
 * Immutable card record filled only through its constructor. The validation attributes on CodeData
 * and CredentialHolderId take effect only when a validator reads them, not when the object is
 * built.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Enums;

    public class OssSoCard
    {
        public OssSoCard(
            string codeData,
            int cardType,
            CardState cardState,
            string credentialHolderId,
            DateTime? validFrom,
            DateTime? validUntil,
            bool hasExtendedUnlockTime)
        {
            this.CodeData = codeData;
            // The int is cast with no range check, so a number that has no named CardType member
            // is stored unchanged.
            this.CardType = (CardType)cardType;
            this.CardState = cardState;
            this.CredentialHolderId = credentialHolderId;
            this.ValidFrom = validFrom;
            this.ValidUntil = validUntil;
            this.HasExtendedUnlockTime = hasExtendedUnlockTime;
        }

        /// <summary>
        /// A validator rejects null, empty or whitespace, and anything over 16 characters.
        /// </summary>
        [Required]
        [StringLength(16)]
        public string CodeData { get; }

        public CardType CardType { get; }

        public CardState CardState { get; }

        /// <summary>
        /// Without Required, null passes validation here; only the length is limited.
        /// </summary>
        [StringLength(16)]
        public string CredentialHolderId { get; }

        public DateTime? ValidFrom { get; }

        public DateTime? ValidUntil { get; }

        public bool HasExtendedUnlockTime { get; }
    }
}
