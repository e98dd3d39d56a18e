using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Alarms
{
    /// <summary>
    /// Both maps start empty, never null, unless a caller assigns null. Old and new values are
    /// expected to be keyed by field name.
    /// </summary>
    public class AlarmHistory
    {
        /// <summary>
        /// Gets or sets alarm new value.
        /// </summary>
        public IReadOnlyDictionary<string, string> NewValues { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets alarm old value.
        /// </summary>
        public IReadOnlyDictionary<string, string> OldValues { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets alarm changed on.
        /// </summary>
        [Required]
        public DateTimeOffset ChangedOn { get; set; }

        /// <summary>
        /// Gets or sets alarm changed by.
        /// </summary>
        public string ChangedBy { get; set; }
    }
}
