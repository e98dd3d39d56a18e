/*
 * Wraps a string identifier that must be exactly 16 characters. The constructor throws
 * PersonBadAceIdentifierException for null, empty or wrong-length input, so every instance holds a
 * value of that length. Implicit conversions let it be used as a string in both directions.
 * Equality is an ordinal comparison of Id, and the class also acts as its own IEqualityComparer.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate
{
    public sealed class AceEntityId : IEquatable<AceEntityId>, IEqualityComparer<AceEntityId>
    {
        public AceEntityId(string aceId)
        {
            // Validate value.
            if (!IsValidAceEntityId(aceId))
                throw new PersonBadAceIdentifierException();
            Id = aceId;
        }

        public static implicit operator string(AceEntityId aceId)
        {
            // A null AceEntityId converts to string.Empty, not to null.
            return aceId?.Id ?? string.Empty;
        }

        public static implicit operator AceEntityId(string aceId)
        {
            // This runs the full constructor check, so a 15-character string or null throws
            // instead of converting.
            return new AceEntityId(aceId);
        }

        /// <summary>
        /// Gets the string value associated.
        /// </summary>
        public string Id { get; private set; }

        private static bool IsValidAceEntityId(string aceId)
        {
            return !String.IsNullOrEmpty(aceId) && aceId.Length == 16;
        }

        public override string ToString()
        {
            return Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AceEntityId);
        }

        public bool Equals(AceEntityId other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Id, other.Id);
        }

        public bool Equals(AceEntityId x, AceEntityId y)
        {
            // Two null arguments compare as unequal here, because x must be non-null.
            return (x != null && x.Equals(y));
        }

        public int GetHashCode([DisallowNull] AceEntityId obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
