/*
 * Checks a delete-person command. The id must not be the empty Guid, the concurrency token must be
 * non-null and non-empty, and the person must exist in the repository. A missing person fails with
 * the error code "NotFound", taken from HttpStatusCode.NotFound.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using FluentValidation;
using System.Net;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class DeletePersonCommandValidator : AbstractValidator<DeletePersonCommand>
{
    private readonly IPersonRepository _repository;

    public DeletePersonCommandValidator(IPersonRepository repository)
    {
        _repository = repository ??
                      throw new ArgumentNullException(nameof(repository));

        RuleFor(x => x.PersonId)
            .NotEmpty()
            .WithMessage("Error_PersonIdentifierIsMissing");

        RuleFor(x => x.ConcurrencyToken)
            .NotEmpty()
            .WithMessage("Error_ConcurrencyTokenMissing");

        RuleFor(x => x.PersonId)
            .MustAsync(ValidateExistsAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(HttpStatusCode.NotFound.ToString());
    }

    private Task<bool> ValidateExistsAsync(Guid personId, CancellationToken cancellationToken) =>
        _repository.ExistsAsync(personId, cancellationToken);
}
