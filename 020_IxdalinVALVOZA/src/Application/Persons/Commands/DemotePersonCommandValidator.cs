/*
 * Validates a DemotePersonCommand before it is handled. The ACE person id must be present, exactly
 * 16 characters long and belong to a person the repository can find by that id, and a concurrency
 * token must be supplied. The repository is used only by the asynchronous existence rule.
 */
using System.Diagnostics.CodeAnalysis;
using FluentValidation;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Validator for <see cref="DemotePersonCommand" />.
/// </summary>
[SuppressMessage(
    "MicrosoftCodeAnalysisCorrectness",
    "RS0030:Do not used banned APIs",
    Justification = $"{nameof(AbstractValidator<DemotePersonCommand>.RuleFor)} is safe to use within the context of a validator.")]
internal sealed class DemotePersonCommandValidator : AbstractValidator<DemotePersonCommand>
{
    private readonly IPersonRepository _repository;

    /// <summary>
    /// Constructs a new <see cref="DemotePersonCommandValidator" />.</summary>
    /// <param name="repository">The <see cref="IPersonRepository" /> instance.</param>
    public DemotePersonCommandValidator(IPersonRepository repository)
    {
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));

        RuleFor(x => x.AcePersonId)
            .NotEmpty().WithMessage("Error_AmsPersonIdentifierIsMissing");

        // Minimum and maximum are both 16, so a 15- or 17-character id fails. The custom message
        // is attached to MaximumLength only.
        RuleFor(x => x.AcePersonId)
            .MinimumLength(16)
            .MaximumLength(16).WithMessage("Error_AmsPersonIdentifierBadValue");

        RuleFor(x => x.ConcurrencyToken)
            .NotEmpty().WithMessage("Error_ConcurrencyTokenMissing");

        // nameof yields the string "NotFound", so only this failure carries that error code. The
        // other rules keep FluentValidation's default codes.
        RuleFor(x => x.AcePersonId)
            .MustAsync(ValidateExistingAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(nameof(System.Net.HttpStatusCode.NotFound));
    }

    /// <summary>
    /// Looks the person up by ACE id and passes when the repository returns any person for it.
    /// </summary>
    private async Task<bool> ValidateExistingAsync(
        string acePersonId,
        CancellationToken cancellationToken)
        => await _repository.GetByAceIdAsync(acePersonId, cancellationToken)
           is not null;
}
