/*
 * Bond schema for a single event record, carrying the event's type and domain plus device, person,
 * credential and area ids, names and division ids side by side. All properties are settable and no
 * values are checked.
 */
using System;
using System.Collections.Generic;
using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    [Schema]
    public sealed class EventSpecification
    {
        /// <summary>
        /// Bond field ordinals identify each field on the wire, so an existing Id number must not
        /// be reused or reassigned; Type(typeof(string)) makes Bond carry this Guid as a string.
        /// </summary>
        [Id(0), Type(typeof(string))]
        public Guid EventGuid { get; set; }

        [Id(1)]
        public string EventTypeId { get; set; }

        [Id(2)]
        public string DomainId { get; set; }

        [Id(3)]
        public string ExternId { get; set; }

        /// <summary>
        /// Carried on the wire as a long rather than as a DateTimeOffset.
        /// </summary>
        [Id(4), Type(typeof(long))]
        public DateTimeOffset CreationTime { get; set; }

        [Id(5)]
        public string UserName { get; set; }

        [Id(6)]
        public string WorkstationName { get; set; }

        [Id(7)]
        public string DeviceId { get; set; }

        [Id(8)]
        public string DeviceName { get; set; }

        [Id(9)]
        public string DeviceDivisionId { get; set; }

        [Id(10)]
        public string PersonId { get; set; }

        [Id(11)]
        public string PersonLastName { get; set; }

        [Id(12)]
        public string PersonFirstName { get; set; }

        [Id(13)]
        public string PersonNo { get; set; }

        [Id(14)]
        public string PersonDivisionId { get; set; }

        [Id(15)]
        public string CredentialId { get; set; }

        [Id(16)]
        public string CredentialNo { get; set; }

        [Id(17)]
        public string CredentialDivisionId { get; set; }

        [Id(18)]
        public string AreaId { get; set; }

        [Id(19)]
        public string AreaName { get; set; }

        [Id(20)]
        public string AreaDivisionId { get; set; }

        [Id(21)]
        public string Text { get; set; }

        /// <summary>
        /// Type names the concrete Dictionary that Bond uses for this interface-typed property.
        /// </summary>
        [Id(22), Type(typeof(Dictionary<string, string>))]
        public IDictionary<string, string> Properties { get; set; }

        [Id(23)]
        public bool IgnorePersist { get; set; }
    }
}
