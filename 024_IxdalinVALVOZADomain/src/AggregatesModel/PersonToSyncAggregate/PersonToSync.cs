using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Exceptions;
using System.CodeDom;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate
{
    /// <summary>
    /// Represents a person's identity.
    /// Contains PII (Personal Identifiable Information).
    /// </summary>
    public sealed class PersonToSync : Entity, IAggregateRoot
	{
		/// <summary>
		/// Constructor for EF.
		/// </summary>
		private PersonToSync() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="acePersonId">Entity ID</param>
        public PersonToSync(string acePersonId) :
            base()
        {
            // Validations
            if (string.IsNullOrEmpty(acePersonId))
                throw new PersonBadAceIdentifierException();

            // Null and empty IDs are rejected with the domain exception, so any person queued this
            // way always has an identifier; the EF constructor bypasses this check.
            ACEPersonId = acePersonId;
        }

        /// <summary>
        /// The setter is private, so after construction only EF can change the ID.
        /// </summary>
        public string ACEPersonId { get; private set; }
    }
}
