/*
 * Validates a person field by field and reports message keys. Names and language must be present
 * and within their length limits. The login id is optional but must be a number in range. ActiveOn
 * must be after the Unix epoch, and not in the future for an active person.
 */
using System.Globalization;
using Ixdalin.VALVOZA.Constants;
using Ixdalin.VALVOZA.Models.Persons;
using FluentValidation;

namespace Ixdalin.VALVOZA.Validators;

internal sealed class PersonModelValidator : AbstractValidator<PersonModel>
{
    public PersonModelValidator()
    {
        RuleFor(x => x)
            .NotNull()
                .WithMessage("Error_NoPersonGiven");

        RuleFor(x => x.LastName)
            .NotEmpty()
                .WithMessage("Error_PersonLastnameIsMissing")
            .MaximumLength(RuleConstants.PersonLastnameMaximumLength)
                .WithMessage("Error_PersonLastnameTooLong");

        RuleFor(x => x.FirstName)
            .NotEmpty()
                .WithMessage("Error_PersonFirstnameIsMissing")
            .MaximumLength(RuleConstants.PersonFirstnameMaximumLength)
                .WithMessage("Error_PersonFirstnameTooLong");

        RuleFor(x => x.Language)
            .NotEmpty()
                .WithMessage("Error_LanguageIsMissing")
            .MaximumLength(RuleConstants.LanguageLength)
                .WithMessage("Error_BadLanguage");

        RuleFor(x => x.MapUserID)
            .MaximumLength(RuleConstants.PersonLoginIdMaximumLength)
                .WithMessage("Error_LoginIdTooLong")
            .Must(ValidateLoginId)
                .WithMessage("Error_InvalidLoginId");
           
        RuleFor(x => x.ActiveOn)
            .GreaterThan(DateTime.UnixEpoch)
                .WithMessage("Error_PersonActiveOnBelowMinimum");

        RuleFor(x => x)
            .Must(x => ValidateActiveOnAboveMaximum(x.ActiveOn, x.IsActive))
                .WithMessage("Error_PersonActiveOnAboveMaximum");
    }

    /// <summary>
    /// An empty or null id passes because the id is optional. Otherwise the text must parse as an
    /// int under the current culture and lie in 5..998: "5" and "998" pass, while "4", "999" and
    /// "abc" fail.
    /// </summary>
    private static bool ValidateLoginId(string loginId)
    {
        if (string.IsNullOrEmpty(loginId))
        {
            return true;
        }
        
        if (!int.TryParse(loginId, NumberStyles.Number, null, out var id))
        {
            return false;
        }
        
        return id is > 4 and <= 998;
    }

    /// <summary>
    /// Passes when there is no date, when the date is today or earlier by local calendar day, or
    /// when the person is inactive. An inactive person dated tomorrow is accepted; an active one is
    /// not.
    /// </summary>
    private static bool ValidateActiveOnAboveMaximum(DateTime? activeOn, bool active)
    {
        return !activeOn.HasValue || activeOn.Value.Date <= DateTime.Now.Date || !active;
    }
}
