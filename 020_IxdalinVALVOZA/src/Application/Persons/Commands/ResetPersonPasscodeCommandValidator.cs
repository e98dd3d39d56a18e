/*
 * Checks a ResetPersonPasscodeCommand before it is handled. The person id must not be the empty
 * Guid, the concurrency token must be a non-empty array, and the repository must report that the
 * person exists.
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
/// Validator for <see cref="ResetPersonPasscodeCommand" />.
/// </summary>
[SuppressMessage(
    "MicrosoftCodeAnalysisCorrectness",
    "RS0030:Do not used banned APIs",
    Justification = $"{nameof(AbstractValidator<ResetPersonPasscodeCommand>.RuleFor)} is safe to use within the context of a validator.")]
internal sealed class ResetPersonPasscodeCommandValidator : AbstractValidator<ResetPersonPasscodeCommand>
{
    private readonly IPersonRepository _repository;

    /// <summary>
    /// Constructs a new <see cref="ResetPersonPasscodeCommandValidator" />.</summary>
    /// <param name="repository">The <see cref="IPersonRepository" /> instance.</param>
    public ResetPersonPasscodeCommandValidator(IPersonRepository repository)
    {
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));

        RuleFor(x => x.PersonID)
            .NotEmpty().WithMessage("Error_PersonIdentifierIsMissing");

        RuleFor(x => x.ConcurrencyToken)
            .NotEmpty().WithMessage("Error_ConcurrencyTokenMissing");

        // Only this rule carries the NotFound error code. The other two keep FluentValidation's
        // default codes.
        RuleFor(x => x.PersonID)
            .MustAsync(ValidateExistsAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(nameof(Results.NotFound));
    }

    /// <summary>
    /// Asks the repository's ExistsAsync instead of loading the person and returns its result
    /// unchanged.
    /// </summary>
    private Task<bool> ValidateExistsAsync(Guid personId, CancellationToken cancellationToken) =>
        _repository.ExistsAsync(personId, cancellationToken);
}
