/*
 * Settable data shape linking one credential holder, held as a string id, to a list of
 * authorization Guids and an optional validity window.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;
    using System.Collections.Generic;

    public class CredentialHolderAuthorization
    {
        public Guid Id { get; set; }

        public string CredentialHolderId { get; set; }

        /// <summary>
        /// Starts as null rather than an empty list until a caller assigns it.
        /// </summary>
        public List<Guid> AuthorizationIds { get; set; }

        public DateTimeOffset? ValidFrom { get; set; }

        public DateTimeOffset? ValidUntil { get; set; }

        public int CardValidityHours { get; set; }
    }
}
