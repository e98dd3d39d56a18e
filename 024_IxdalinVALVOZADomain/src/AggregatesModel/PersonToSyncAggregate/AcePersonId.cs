using System;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate
{
    /// <summary>
    /// Represents the ACE entity identifier.
    /// <remarks>The ID is unique within the ACE system.</remarks>
    /// </summary>
    public sealed class AcePersonId
    {
        /// <summary>
        /// Wraps the general entity identifier so person IDs get their own type while equality and
        /// hashing follow the wrapped value.
        /// </summary>
        private readonly AceEntityId _id;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="acePersonId">Entity ID</param>
        public AcePersonId(string acePersonId)
        {
            // Any validation of the raw string happens inside AceEntityId, not here.
            _id = new AceEntityId(acePersonId);
        }

        /// <summary>
        /// Gets the person's ID.
        /// </summary>
        public string Id => _id.Id;

        /// <summary>
        /// A null Id converts to an empty string rather than null; a null AcePersonId reference
        /// itself would throw here.
        /// </summary>
        public static implicit operator string(AcePersonId acePersonId) => acePersonId.Id ?? string.Empty;
        /// <summary>
        /// Lets a plain string be assigned where an AcePersonId is expected, always building a new
        /// wrapper.
        /// </summary>
        public static implicit operator AcePersonId(string acePersonId) => new(acePersonId);

        /// <remarks>Entity Ids require special implementation for GetHashCode and Equals because of EF and database communication</remarks>
        public override int GetHashCode() => _id.GetHashCode();

        /// <remarks>Entity Ids require special implementation for GetHashCode and Equals because of EF and database communication</remarks>
        public override bool Equals(object obj)
        {
            // Equality compares wrapped identifiers, matching GetHashCode so two instances built
            // from the same ID string count as equal.
            if (obj == null)
                return false;

            var other = obj as AcePersonId;
            // The cast converts the other ID string back into an AceEntityId before comparing, so
            // objects of any other type are never equal.
            return other != null && _id.Equals((AceEntityId)other.Id);
        }
    }
}
