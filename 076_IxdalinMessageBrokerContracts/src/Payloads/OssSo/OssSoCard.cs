/*
 * Immutable card record; the constructor stores every argument without checks, so the StringLength
 * and Required limits apply only when a DataAnnotations validator runs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// Describes a card in the OSS-SO system.
	/// </summary>
	public class OssSoCard
	{
		public OssSoCard(string codeData, int cardType, CardState cardState, string credentialHolderId, DateTime?  validFrom, DateTime?  validUntil, bool hasExtendedUnlockTime)
		{
			this.CodeData = codeData;
			// The int is cast to CardType without a range check, so a number with no matching
			// member is kept as that raw value.
			this.CardType = (CardType)cardType;
			this.CardState = cardState;

			this.CredentialHolderId = credentialHolderId;
			this.ValidFrom = validFrom;
			this.ValidUntil = validUntil;
			this.HasExtendedUnlockTime = hasExtendedUnlockTime;
		}

		[Required]
		[StringLength(16)]
		public string CodeData { get; }

		public CardType CardType { get; }

		public CardState CardState { get; }

		[StringLength(16)]
		public string CredentialHolderId { get; }

		public DateTime? ValidFrom { get; }

		public DateTime? ValidUntil { get; }

		public bool HasExtendedUnlockTime { get; }
	}
}
