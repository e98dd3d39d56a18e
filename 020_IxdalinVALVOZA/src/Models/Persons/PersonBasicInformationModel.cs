/*
 * Record holding a person's basic data, with data-annotation length limits on the identifier and
 * names; the constructor fills the non-nullable strings and the token, so a new instance has no
 * nulls there.
 */
using System.ComponentModel.DataAnnotations;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Constants;
using Ixdalin.VALVOZA.Models.AccessProfiles;

namespace Ixdalin.VALVOZA.Models.Persons;

public sealed record PersonBasicInformationModel
{
    /// <summary>
    /// MinLength and MaxLength of 16 together require exactly 16 characters when validated, so the
    /// constructor's empty default does not pass.
    /// </summary>
    [MinLength(16)]
    [MaxLength(16)]
    public string ACEPersonID { get; init; }

    public Guid ValvozaPersonID { get; set; }
    public string LoginID { get; set; }

    [MaxLength(RuleConstants.PersonFirstnameMaximumLength)]
    public string? FirstName { get; set; }

    [MaxLength(RuleConstants.PersonLastnameMaximumLength)]
    public string? LastName { get; set; }

    public UserType UserType { get; set; }
    public AccessProfileModel? AccessProfile { get; set; }
    public bool IsActive { get; set; }
    public DateTime? ActiveOn { get; set; }
    public byte[] ConcurrencyToken { get; set; }

    public PersonBasicInformationModel()
    {
        ACEPersonID = string.Empty;
        LoginID = "-";
        ConcurrencyToken = [];
    }
}
