using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Constants;
using Ixdalin.VALVOZA.Models.AccessProfiles;
using Ixdalin.VALVOZA.Models.SmartKeyProfiles;

namespace Ixdalin.VALVOZA.Models.Persons;

/// <summary>
/// Record equality compares every property, but the List and byte array properties compare by
/// reference. Two copies holding equal token bytes or authorizations are therefore unequal.
/// ACEPersonID must be exactly 16 characters when validated. Null passes both length checks, as it
/// does for the other MaxLength rules.
/// </summary>
public sealed record PersonModel
{
    /// <summary>
    /// Starts empty, so Passcode reads as an empty string rather than null until something is
    /// assigned. The setter stores null as given.
    /// </summary>
    private string passcode = string.Empty;
    /// <summary>
    /// Same default for MapUserID: empty until assigned, and no length rule applies to it.
    /// </summary>
    private string mapUserID = string.Empty;

    /// <summary>
    /// Gets or sets ACE person id.
    /// </summary>
    [MinLength(16)]
    [MaxLength(16)]
    public string ACEPersonID { get; set; }

    /// <summary>
    /// Gets or sets VALVOZA person id.
    /// </summary>
    public Guid ValvozaPersonID { get; set; }

    /// <summary>
    /// Gets or sets first name.
    /// </summary>
    [MaxLength(RuleConstants.PersonFirstnameMaximumLength)]
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets last name.
    /// </summary>
    [MaxLength(RuleConstants.PersonLastnameMaximumLength)]
    public string LastName { get; set; }

    /// <summary>
    /// Gets or sets user type.
    /// </summary>
    public UserType UserType { get; set; }

    /// <summary>
    /// Gets or sets is multi device user flag.
    /// </summary>
    public bool? IsMultiDeviceUser { get; set; }

    /// <summary>
    /// Gets or sets usage type of VALVOZA for this person
    /// </summary>
    public bool IsUsingVALVOZA { get; set; }

    /// <summary>
    /// Gets or sets language.
    /// </summary>
    [MaxLength(RuleConstants.LanguageLength)]
    public string Language { get; set; }

    /// <summary>
    /// Gets or sets access profile.
    /// </summary>
    public AccessProfileModel AccessProfile { get; set; }

    /// <summary>
    /// Gets or sets MAP authorizations.
    /// </summary>
    public List<MapAuthorizationModel> MapAuthorizations { get; set; }

    /// <summary>
    /// Gets or sets whether entity should be active or not. If not, it should not be used.
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Gets or sets whether PersonName should have extended typing delay or not. (For persons having disabilities)
    /// </summary>
    public bool IsUseExtendedDelay { get; set; }

    /// <summary>
    /// Gets or sets the date on and after which usage of SmartKey will be allowed.
    /// </summary>
    public DateTime? ActiveOn { get; set; }

    /// <summary>
    /// Gets or sets the date till which usage of SmartKey will be allowed.
    /// </summary>
    public DateTime? InActiveAfter { get; set; }

    /// <summary>
    /// Gets or sets passcode.
    /// </summary>
    [MaxLength(6)]
    public string Passcode
    {
        get => this.passcode;

        set => this.passcode = value;
    }

    /// <summary>
    /// Gets or sets MAP user id.
    /// </summary>
    public string MapUserID
    {
        get => this.mapUserID;

        set => this.mapUserID = value;
    }

    /// <summary>
    /// Gets or sets whether PersonName should undergo forced password reset.
    /// </summary>
    public bool IsForcedPasswordChange { get; set; }

    /// <summary>
    /// Gets or sets SmartKeyProfile.
    /// </summary>
    public SmartKeyProfileModel SmartKeyProfile { get; set; }

    /// <summary>
    /// Gets or sets the type of SmartKey access.
    /// </summary>
    public SmartkeyAccessType? SmartkeyAccessType { get; set; }

    /// <summary>
    /// Gets or sets SmartKey token.
    /// </summary>
    public string SmartkeyToken { get; set; }

    /// <summary>
    /// Gets or sets the phone number.
    /// </summary>
    public string PhoneNumber { get; set; }

    /// <summary>
    /// Gets or sets concurrency token.
    /// </summary>
    public byte[] ConcurrencyToken { get; set; }

    /// <summary>
    /// Gets or sets whether passcode is set or not.
    /// </summary>
    public bool IsPasscodeSet { get; set; }
}
