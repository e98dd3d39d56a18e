/*
 * Holds a person's editable data as exchanged through the API and maps it onto the business
 * PersonEdit model. MaxLength attributes bound the string fields for model validation. Most limits
 * are 512 characters, and the class, company and ACE person IDs are limited to 16. ToPersonEdit
 * converts each card DTO and copies the remaining fields one to one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;

namespace Ixdalin.Ace.CredentialManagement.Dtos;

public class PersonEditDto
{
    /// <summary>
    /// Both lists start empty so that ToPersonEdit can iterate Cards when a payload leaves them
    /// unset.
    /// </summary>
    public PersonEditDto()
    {
        Cards = new List<PersonCardDto>();
        Authorizations = new List<AceAuthorization>();
    }

    public Guid? PersonID { get; set; }

    [MaxLength(512)]
    public string? FirstName { get; set; }

    [MaxLength(512)]
    public string? LastName { get; set; }

    [MaxLength(16)]
    public string? PersClassID { get; set; }

    [MaxLength(512)]
    public string? PersClassName { get; set; }

    [MaxLength(512)]
    public string? Patronymic { get; set; }

    [MaxLength(512)]
    public string? Department { get; set; }

    [MaxLength(512)]
    public string? Position { get; set; }

    [MaxLength(16)]
    public string? ACECompanyID { get; set; }

    [MaxLength(512)]
    public string? CompanyName { get; set; }

    public DateTime? LastAccess { get; set; }

    /// <summary>
    /// Cards is settable, so a deserialized payload replaces the empty list from the constructor.
    /// </summary>
    public IList<PersonCardDto> Cards { get; set; }

    [MaxLength(16)]
    public string ACEPersonID { get; set; }

    [MaxLength(512)]
    public string? PhoneMobile { get; set; }

    [MaxLength(512)]
    public string? Email { get; set; }

    public DateTime? DateOfBirth { get; set; }

    [MaxLength(512)]
    public string CarLicenceNumber { get; set; }

    [MaxLength(512)]
    public string City { get; set; }

    [MaxLength(512)]
    public string Country { get; set; }

    public int? GenderID { get; set; }

    [MaxLength(512)]
    public string StreetHouseNo { get; set; }

    [MaxLength(512)]
    public string? Title { get; set; }

    [MaxLength(512)]
    public string ZipCode { get; set; }

    [MaxLength(512)]
    public string? Notes { get; set; }

    public string PersNo { get; set; }

    public Guid? PhotoID { get; set; }

    /// <summary>
    /// PhotoPath is left out of JSON, so it is never read from or written to a request body; it is
    /// still copied into PersonEdit.
    /// </summary>
    [JsonIgnore]
    public Byte[] PhotoPath { get; set; }

    [MaxLength(512)]
    public string Manager { get; set; }

    [MaxLength(512)]
    public string OfficeAssistant { get; set; }

    public int StatusInOutID { get; set; }

    public DateTimeOffset CreationDate { get; set; }

    public DateTimeOffset UpdateDate { get; set; }

    [MaxLength(512)]
    public string? BlacklistReason { get; set; }

    /// <summary>
    /// IsBlacklist and BlacklistReason are copied independently; no rule here ties a reason to the
    /// flag.
    /// </summary>
    public bool IsBlacklist { get; set; }

    public DateTime? AuthFrom { get; set; }

    public DateTime? AuthUntil { get; set; }

    /// <summary>
    /// Visitor Person Authorization
    /// </summary>
    public List<AceAuthorization> Authorizations { get; set; }

    /// <summary>
    /// Cards are converted in order through PersonCardDto.ToPersonCard, so unmatched card type
    /// names become enum defaults there.
    /// </summary>
    public PersonEdit ToPersonEdit()
    {
        var cards = new List<PersonCard>();
        foreach (var card in Cards)
        {
            cards.Add(card.ToPersonCard());
        }

        // Every other property is assigned by name; the Authorizations list is passed by reference
        // rather than copied, so later changes to it show in both objects.
        var personEdit = new PersonEdit {
            PersonID = PersonID,
            FirstName = FirstName,
            LastName = LastName,
            PersClassID = PersClassID,
            PersClassName = PersClassName,
            Patronymic = Patronymic,
            Department = Department,
            Position = Position,
            ACECompanyID = ACECompanyID,
            CompanyName = CompanyName,
            LastAccess = LastAccess,
            Cards = cards,
            ACEPersonID = ACEPersonID,
            PhoneMobile = PhoneMobile,
            Email = Email,
            DateOfBirth = DateOfBirth,
            CarLicenceNumber = CarLicenceNumber,
            City = City,
            Country = Country,
            GenderID = GenderID,
            StreetHouseNo = StreetHouseNo,
            Title = Title,
            ZipCode = ZipCode,
            Notes = Notes,
            PersNo = PersNo,
            PhotoID = PhotoID,
            PhotoPath = PhotoPath,
            Manager = Manager,
            OfficeAssistant = OfficeAssistant,
            StatusInOutID = StatusInOutID,
            CreationDate = CreationDate,
            UpdateDate = UpdateDate,
            BlacklistReason = BlacklistReason,
            IsBlacklist = IsBlacklist,
            AuthFrom= AuthFrom,
            AuthUntil= AuthUntil,
            Authorizations = Authorizations
        };

        return personEdit;
    }
}
