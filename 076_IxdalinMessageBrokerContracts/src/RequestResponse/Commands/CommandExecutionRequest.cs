/*
 * Bond schema asking for a command type to run on a device, with issue and expiry times, string
 * parameters, the caller's user context and the domain.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Commands
{
    using System;
    using System.Collections.Generic;

    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads;

    [Schema]
    public sealed class CommandExecutionRequest : IDomainSpecificRequest
    {
        [Id(0)]
        public string DeviceId { get; set; }

        [Id(1)]
        public string CommandTypeId { get; set; }

        /// <summary>
        /// Stored as a long through this namespace's BondTypeAliasConverter, and ExpireAfter is
        /// stored the same way.
        /// </summary>
        [Id(2)]
        [Type(typeof(long))]
        public DateTimeOffset IssuedAt { get; set; }

        [Id(3)]
        [Type(typeof(long))]
        public DateTimeOffset ExpireAfter { get; set; }

        [Id(4)]
        [Type(typeof(Dictionary<string, string>))]
        public IDictionary<string, string> Parameters { get; set; }

        [Id(5)]
        public UserContext UserContext { get; set; }

        [Id(6)]
        public string DomainId { get; set; }
    }
}
