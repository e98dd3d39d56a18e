/*
 * Checks a PromotePersonCommand. The person id must not be the empty Guid, a non-empty concurrency
 * token must be given, the person must exist in the repository, and that person must not yet carry
 * an ACE person id. The two asynchronous rules each load the person separately, so validating one
 * command can read the same person twice.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Results = System.Net.HttpStatusCode;

using FluentValidation;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Validator for <see cref="PromotePersonCommand" />.
/// </summary>
[SuppressMessage(
    "MicrosoftCodeAnalysisCorrectness",
    "RS0030:Do not used banned APIs",
    Justification = $"{nameof(AbstractValidator<PromotePersonCommand>.RuleFor)} is safe to use within the context of a validator.")]
internal sealed class PromotePersonCommandValidator : AbstractValidator<PromotePersonCommand>
{
    private readonly IPersonRepository _repository;

    /// <summary>
    /// Constructs a new <see cref="PromotePersonCommandValidator" />.</summary>
    /// <param name="repository">The <see cref="IPersonRepository" /> instance.</param>
    public PromotePersonCommandValidator(IPersonRepository repository)
    {
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));

        RuleFor(x => x.PersonId)
            .NotEmpty().WithMessage("Error_PersonIdentifierIsMissing");

        RuleFor(x => x.ConcurrencyToken)
            .NotEmpty().WithMessage("Error_ConcurrencyTokenMissing");

        // Only this rule carries the NotFound error code.
        RuleFor(x => x.PersonId)
            .MustAsync(ValidateExistingAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(nameof(Results.NotFound));

        RuleFor(x => x.PersonId)
            .MustAsync(ValidateAlreadyPromotedAsync)
            .WithMessage("Error_PersonAlreadyPromoted");
    }

    private async Task<bool> ValidateExistingAsync(
        Guid personid,
        CancellationToken cancellationToken)
        => await _repository.GetAsync(personid, cancellationToken)
            is not null;

    /// <summary>
    /// A missing person yields a null ACEPersonId and passes here. An unknown id is therefore
    /// reported once, by the existence rule, and not also as already promoted.
    /// </summary>
    private async Task<bool> ValidateAlreadyPromotedAsync(
        Guid personid,
        CancellationToken cancellationToken)
    {
        var person = await _repository.GetAsync(personid, cancellationToken);
        return string.IsNullOrEmpty(person?.ACEPersonId);
    }
}
