using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate
{
    /// <summary>
    /// Value object. Every access type requires an end date except the two standard types, which
    /// forbid one. LoginID is null, blank, or three digits other than "000".
    /// </summary>
    public sealed class PersonAccess : ValueObject
    {
        /// <summary>
        /// Exactly three digits, with "000" excluded by the lookahead. "007" and "120" match, while
        /// "000", "12" and "1234" do not. Matching is limited to two seconds.
        /// </summary>
        private static readonly Regex _loginIdRegex = 
            new Regex(@"^(?!000$)\d{3}$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));
        /// <summary>
        /// Shared standard access: starts at DateTime.MinValue, active, with no end date, no
        /// LoginID and no profile.
        /// </summary>
        public static readonly PersonAccess Default =
            new PersonAccess(DateTime.MinValue, null, true, false, false, null, PersonAccessType.UserStandard);

        /// <summary>
        /// Parameterless constructor for Entity Framework Core. It bypasses the type, end-date and
        /// LoginID checks.
        /// </summary>
        private PersonAccess()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonAccess"/> class
        /// within a person.
        /// </summary>
        /// <param name="accessStartDate">
        /// The access start date.
        /// </param>
        /// <param name="accessEndDate">
        /// The access end date.
        /// </param>
        /// <param name="isActive">
        /// The person is active or not.
        /// </param>
        /// <param name="isForcedPasswordChange">
        /// The person has a forced password change or not.
        /// </param>
        /// <param name="isUseExtendedDelay">
        /// The person access uses extended delay or not.
        /// </param>
        /// <param name="loginID">
        /// The LoginID (generated when synchronized with AMS).
        /// </param>
        /// <param name="accessType">
        /// The person access type.
        /// </param>
        /// <param name="accessProfile">
        /// The person access profile (optional).
        /// </param>
        /// <exception cref="PersonAccessBadAccessTypeException">
        /// If no person access type was provided.
        /// </exception>
        /// <exception cref="PersonAccessRequiresAnEndDateException">
        /// If the Person access type was was provided
        /// and it requires an end-date to be defined.
        /// </exception>
        /// <exception cref="PersonAccessDoesNotAcceptAnEndDateException">
        /// If the Person access type was was provided
        /// and it does not allow an end-date to be defined.
        /// </exception>
        public PersonAccess(
            DateTime accessStartDate,
            DateTime? accessEndDate,
            bool isActive,
            bool isForcedPasswordChange,
            bool isUseExtendedDelay,
            string loginID,
            PersonAccessType accessType,
            AccessProfile accessProfile = null)
        {
            // Validate eager properties.
            AccessType = accessType ?? throw new PersonAccessBadAccessTypeException($"{nameof(accessType)} cannot be null");

            // These checks must run after the null check on accessType, because each Equals call
            // dereferences it. One-time and temporary types, for users and installers alike, need
            // an end date, while standard types reject one.
            if (accessType.Equals(PersonAccessType.UserOneTime) && (accessEndDate is null))
                throw new PersonAccessRequiresAnEndDateException("One Time access type requires an end-date" +
                    " to be defined.");

            if (accessType.Equals(PersonAccessType.UserTemporary) && (accessEndDate is null))
                throw new PersonAccessRequiresAnEndDateException("Temporary access type requires an end-date" +
                    " to be defined.");

            if (accessType.Equals(PersonAccessType.UserStandard) && (accessEndDate.HasValue))
                throw new PersonAccessDoesNotAcceptAnEndDateException("Standard access type cannot have an end-date" +
                    " defined.");

            if (accessType.Equals(PersonAccessType.InstallerOneTime) && (accessEndDate is null))
                throw new PersonAccessRequiresAnEndDateException("Installer One Time access type requires an end-date to be defined.");

            if (accessType.Equals(PersonAccessType.InstallerTemporary) && (accessEndDate is null))
                throw new PersonAccessRequiresAnEndDateException("Installer Temporary access type requires an end-date to be defined.");

            if (accessType.Equals(PersonAccessType.InstallerStandard) && (accessEndDate.HasValue))
                throw new PersonAccessDoesNotAcceptAnEndDateException("Installer Standard access type cannot have an end-date defined.");

            // Set decoupled properties.
            AccessStartDate = accessStartDate;
            AccessEndDate = accessEndDate;
            IsActive = isActive;
            IsForcedPasswordChange = isForcedPasswordChange;
            IsUseExtendedDelay = isUseExtendedDelay;
            // A blank value passes through, so an access can exist before a LoginID is assigned.
            LoginID = ValidateLoginId(loginID);
            AccessProfile = accessProfile;
        }


        /// <summary>
        /// Gets the person access start date.
        /// </summary>
        public DateTime AccessStartDate { get; private set; }

        /// <summary>
        /// Gets the person access end date.
        /// </summary>
        public DateTime? AccessEndDate { get; private set; }

        /// <summary>
        /// Gets a value indicating if the person
        /// is active or not.
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Gets a value indicating if the person
        /// has a forced password change or not.
        /// </summary>
        public bool IsForcedPasswordChange { get; private set; }

        /// <summary>
        /// Gets a value indicating if the person
        /// access rules uses extended delay or not.
        /// </summary>
        public bool IsUseExtendedDelay { get; private set; }

        /// <summary>
        /// Gets the LoginID (generated when synchronized with AMS).
        /// </summary>
        public string LoginID { get; private set; }

        /// <summary>
        /// Gets the person access type.
        /// </summary>
        public PersonAccessType AccessType { get; private set; }

        /// <summary>
        /// Gets the person access profile.
        /// </summary>
        public AccessProfile AccessProfile { get; private set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetAtomicValues()
        {
            // Only these values take part in equality. AccessProfile is compared by Id alone. Null
            // end dates, null profiles and blank LoginIDs add nothing, so a null and an empty
            // LoginID produce the same sequence.
            yield return AccessStartDate;
            yield return IsActive;
            yield return IsForcedPasswordChange;
            yield return IsUseExtendedDelay;
            yield return AccessType;

            // Using a yield return statement to return
            // each element one at a time.
            if (AccessProfile != null)
                yield return AccessProfile.Id;

            // Query the nullable properties.
            if (AccessEndDate.HasValue)
                yield return AccessEndDate;

            if (!string.IsNullOrWhiteSpace(LoginID))
                yield return LoginID;
        }

        private static string ValidateLoginId(string loginID)
        {
            // Whitespace-only input is returned as it is, neither trimmed nor turned into null.
            if (string.IsNullOrWhiteSpace(loginID))
                return loginID;

            if (_loginIdRegex.IsMatch(loginID))
                return loginID;

            throw new PersonAccessBadLoginException("Login ID must contain 3 digits.");
        }
    }
}
