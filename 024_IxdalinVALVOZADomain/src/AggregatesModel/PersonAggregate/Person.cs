using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate
{
    /// <summary>
    /// Aggregate root. Name and Language are never null, and ACEPersonId is null, empty or exactly
    /// 16 characters long. Once Access or Passcode holds a value, it can be replaced but not
    /// cleared.
    /// </summary>
    public sealed class Person : Entity, IAggregateRoot
    {
        // One (1) or more symbols ["+" / "-" / "digits" / "space" / "(" / ")" / "/"].
        private static readonly Regex _phoneNumberRegex =
            new Regex(@"^[\d\-)(+ /]+$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

        /// <summary>
        /// Parameterless constructor for Entity Framework Core materialization. It skips every
        /// check in the public constructor.
        /// </summary>
        private Person() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Person"/> Aggregate Root class.
        /// </summary>
        /// <param name="name">The person name.</param>
        /// <param name="language">The person chosen language.</param>
        /// <param name="deviceAssignments">The person assignments.</param>
        public Person(bool? isMultiDeviceUser,
            string phoneNumber,
            string acePersonId,
            PersonName name,
            PersonSmartKey smartKey,
            PersonAccess access,
            PersonPasscode passcode,
            PersonLanguage language,
            IReadOnlyCollection<DeviceAssignment> deviceAssignments) : base()
        {
            // Validate eager properties.
            Name = name ?? throw new PersonBadNameException($"{nameof(name)} cannot be null.");
            Language = language ?? throw new PersonBadLanguageException($"{nameof(language)} cannot be null.");
            // Null or empty is accepted here and leaves the person unassociated. Only the length
            // of a non-empty value is checked.
            ACEPersonId = ValidateAcePersonIdLength(acePersonId);

            // Set optional child entities.
            DeviceAssignments = deviceAssignments;
            Access = access;
            // Nulls are accepted here, but once these hold a value the update methods refuse to
            // set them back to null.
            Passcode = passcode;

            // Set optional eager properties.
            PhoneNumber = ValidatePhoneNumber(phoneNumber);
            IsMultiDeviceUser = isMultiDeviceUser;
            SmartKey = smartKey;

            // Set defaults.
            IsReferencePanelUser = false;
        }


        /// <summary>
        ///  Gets the ACE person identifier.
        /// </summary>
        public string ACEPersonId { get; private set; }

        /// <summary>
        /// Gets a value indicating if it's multi device user or not.
        /// </summary>
        public bool? IsMultiDeviceUser { get; private set; }

        /// <summary>
        /// Indicates if this Person is used in AMS PC reference panel or not.
        /// </summary>
        public bool IsReferencePanelUser { get; private set; }

        /// <summary>
        ///  Gets the Person's phone number.
        /// </summary>
        public string PhoneNumber { get; private set; }

        /// <summary>
        /// Gets the person passcode.
        /// </summary>
        public PersonPasscode Passcode { get; private set; }


        /// <summary>
        /// Gets the person name.
        /// </summary>
        public PersonName Name { get; private set; }

        /// <summary>
        /// Gets the person access public key.
        /// </summary>
        public PersonSmartKey SmartKey { get; private set; }

        /// <summary>
        /// Gets the person access information.
        /// </summary>
        public PersonAccess Access { get; private set; }

        /// <summary>
        /// Gets the person chosen language.
        /// </summary>
        public PersonLanguage Language { get; private set; }

        /// <summary>
        /// Gets the person device assignments.
        /// </summary>
        public IReadOnlyCollection<DeviceAssignment> DeviceAssignments { get; private set; }

        /// <summary>
        /// Updates current person's name.
        /// </summary>
        public void UpdateName(PersonName name)
        {
            Name = name ?? throw new PersonBadNameException($"{nameof(name)} cannot be null.");
        }

        /// <summary>
        /// Updates current person's access information.
        /// </summary>
        public void UpdateAccess(PersonAccess personAccess)
        {
            // A LoginID, once present, is fixed. A replacement with a null or different LoginID
            // throws. While the current LoginID is null or empty, any new value is accepted.
            if (personAccess != null && !string.IsNullOrEmpty(Access?.LoginID) 
                && !Access.LoginID.Equals(personAccess.LoginID))
                throw new PersonLoginCannotBeChangedException("The LoginID cannot be changed.");

            // Setting null is allowed only while Access is still null.
            if (personAccess == null && Access != null)
                throw new PersonAccessCannotBeRevertedException();

            Access = personAccess;
        }

        /// <summary>
        /// Updates current person's access passcode information.
        /// </summary>
        public void UpdatePasscode(PersonPasscode personPasscode)
        {
            // Same rule as for Access: clearing an existing passcode throws.
            if (personPasscode is null && Passcode is not null)
                throw new PersonPasscodeCannotBeRevertedException();

            Passcode = personPasscode;
        }

        /// <summary>
        /// Updates current person's access public key.
        /// </summary>
        public void UpdateSmartKey(PersonSmartKey personSmartKey)
        {
            SmartKey = personSmartKey;
        }

        /// <summary>
        /// Updates current person's phone number.
        /// </summary>
        public void UpdatePhoneNumber(string phoneNumber)
        {
            PhoneNumber = ValidatePhoneNumber(phoneNumber);
        }

        /// <summary>
        /// Updates current person's language.
        /// </summary>
        public void ChangeLanguage(PersonLanguage personLanguage)
        {
            Language = personLanguage ?? throw new PersonBadLanguageException($"{nameof(personLanguage)} cannot be null.");
        }

        /// <summary>
        /// Updates current person's multidevice status.
        /// </summary>
        public void ChangeIsMultiDeviceUser(bool? isMultiDeviceUser)
        {
            IsMultiDeviceUser = isMultiDeviceUser;
        }

        /// <summary>
        /// Associates current person with AMS correspondent person.
        /// </summary>
        public void AssociateWithAcePerson(string acePersonId)
        {
            if (string.IsNullOrEmpty(acePersonId))
                throw new PersonBadAceIdentifierException($"{nameof(acePersonId)} cannot be null.");

            // Throws unless the id is exactly 16 characters long. The return value is not needed
            // here.
            ValidateAcePersonIdLength(acePersonId);

            // Associating again with the same id changes nothing. A different id requires
            // RemoveAcePersonAssociation first.
            if (!string.IsNullOrEmpty(ACEPersonId) && acePersonId != ACEPersonId)
                throw new PersonAlreadyAssociatedToAmsPersonException("The current person is already associated");

            ACEPersonId = acePersonId;
        }

        /// <summary>
        /// Removes person association.
        /// </summary>
        public void RemoveAcePersonAssociation()
        {
            // Clears without any check, so that AssociateWithAcePerson accepts a different id
            // afterwards.
            ACEPersonId = null;
        }

        /// <summary>
        /// Marks the person as reference panel person.
        /// </summary>
        public void MarkAsReferencePanelPerson()
        {
            IsReferencePanelUser = true;
        }

        private static string ValidatePhoneNumber(string phoneNumber)
        {
            // Null, empty and whitespace-only values are stored unchanged, which is how a phone
            // number is cleared.
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return phoneNumber;

            // Accepts digits, '+', '-', spaces, parentheses and '/', e.g. "+351 (21) 123-4567". A
            // match running past two seconds throws RegexMatchTimeoutException.
            if (_phoneNumberRegex.IsMatch(phoneNumber))
                return phoneNumber;
            throw new PersonBadPhoneNumberException("The phone number must contain only numbers, the + character and the - character.");
        }

        private static string ValidateAcePersonIdLength(string acePersonId)
        {
            if (!string.IsNullOrEmpty(acePersonId) && acePersonId.Length != 16)
                throw new PersonBadAceIdentifierException("Invalid person identifier specified");

            return acePersonId;
        }
    }
}
