/*
 * Plain settable data shape pairing an authorization's Guid with its name and description.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    using System;

    public class AuthorizationInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
