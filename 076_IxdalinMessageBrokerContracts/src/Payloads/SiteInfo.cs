/*
 * Settable site record holding a Guid id, card validity hours and a configured flag that defaults
 * to false.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;

    public class SiteInfo
    {
        public Guid Id { get; set; }

        public int CardValidityHours { get; set; }

        public bool IsConfigured { get; set; }
    }
}
