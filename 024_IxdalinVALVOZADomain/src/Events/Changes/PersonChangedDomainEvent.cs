using System;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    /// <summary>
    /// A domain event used when a <see cref="Person">User</see> has been modified.
    /// </summary>
    public sealed class PersonChangedDomainEvent : EntityChangedDomainEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="person">Entity</param>
        /// <param name="action">Entity's action</param>
        public PersonChangedDomainEvent(Person person, EntityActions action)
            : base(action)
        {
            // Validations
            if (person == null)
                throw new ArgumentNullException(nameof(person));

            // Reached only with a non-null person, so handlers may rely on Person being set;
            // together with the inherited action it describes exactly one change.
            Person = person;
        }

        /// <summary>
        /// Gets the underlying <see cref="Person">User</see> entity.
        /// </summary>
        public Person Person { get; }
    }
}
