namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Employees
{
    using System;

    using Ixdalin.MessageBroker.Contracts.Enums;
    using Ixdalin.MessageBroker.Contracts.Payloads;

    /// <summary>
    /// Request to update an employee, with the same fields as the add request except DivisionId.
    /// The division therefore cannot change through this message. Gender is non-nullable, so an
    /// update always carries a gender value, the enum default if unset.
    /// </summary>
    public class UpdateEmployeeRequest : IRequest
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the first.
        /// </summary>
        /// <value>The name of the first.</value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the name of the last.
        /// </summary>
        /// <value>The name of the last.</value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the name of the birth.
        /// </summary>
        /// <value>The name of the birth.</value>
        public string BirthName { get; set; }

        /// <summary>
        /// Gets or sets the personnel number.
        /// </summary>
        /// <value>The personnel number.</value>
        public string PersonnelNumber { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        /// <value>The date of birth.</value>
        public DateTimeOffset? DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public PersonGender Gender { get; set; }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public string Department { get; set; }

        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>The job title.</value>
        public string JobTitle { get; set; }

        /// <summary>
        /// Gets or sets the e mail.
        /// </summary>
        /// <value>The e mail.</value>
        public string EMail { get; set; }

        /// <summary>
        /// Gets or sets the phone private.
        /// </summary>
        /// <value>The phone private.</value>
        public string PhonePrivate { get; set; }

        /// <summary>
        /// Gets or sets the phone office.
        /// </summary>
        /// <value>The phone office.</value>
        public string PhoneOffice { get; set; }

        /// <summary>
        /// Gets or sets the phone mobile.
        /// </summary>
        /// <value>The phone mobile.</value>
        public string PhoneMobile { get; set; }

        /// <summary>
        /// Gets or sets the phone other.
        /// </summary>
        /// <value>The phone other.</value>
        public string PhoneOther { get; set; }

        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        /// <value>The company identifier.</value>
        public string CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the user context.
        /// </summary>
        /// <value>The user context.</value>
        public UserContext UserContext { get; set; }
    }
}
