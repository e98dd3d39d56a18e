/*
 * Immutable reading of one state: a type id, a non-empty value and the time it was last updated.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class StateValue
    {
        public StateValue(string typeId, string value, DateTimeOffset? lastUpdated = null)
        {
            if (string.IsNullOrEmpty(typeId))
            {
                throw new ArgumentNullException(nameof(typeId));
            }

            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(nameof(value));
            }

            TypeId = typeId;
            Value = value;
            // Defaults to UtcNow, so values built without a time carry a zero offset.
            LastUpdated = lastUpdated ?? DateTimeOffset.UtcNow;
        }

        public string TypeId { get; }

        public string Value { get; }

        public DateTimeOffset LastUpdated { get; }
    }
}
