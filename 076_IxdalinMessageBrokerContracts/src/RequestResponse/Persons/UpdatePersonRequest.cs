namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Persons
{
    using System;

    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    /// Request to update a person; it carries no DivisionId, so an update cannot move the person to
    /// another division.
    /// </summary>
    public class UpdatePersonRequest : IRequest
    {
        /// <summary>
        ///     Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the name of the first.
        /// </summary>
        /// <value>The name of the first.</value>
        public string FirstName { get; set; }

        /// <summary>
        ///     Gets or sets the name of the last.
        /// </summary>
        /// <value>The name of the last.</value>
        public string LastName { get; set; }

        /// <summary>
        ///     Gets or sets the date of birth.
        /// </summary>
        /// <value>The date of birth.</value>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        ///     Gets or sets the type of the person.
        /// </summary>
        /// <value>The type of the person.</value>
        public string PersonClassId { get; set; }

        /// <summary>
        ///     Gets or sets the company identifier.
        /// </summary>
        /// <value>The company identifier.</value>
        public string CompanyId { get; set; }

        /// <summary>
        ///     Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
