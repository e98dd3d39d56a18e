/*
 * Validates a delete-from-sync command on its ACE person id alone. The id must be non-empty,
 * exactly 16 characters long and match a stored person-to-sync entry. A missing entry fails with
 * the NotFound error code. An entry counts as existing whenever GetByAceIdAsync returns a non-null
 * result.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using FluentValidation;
using System.Net;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class DeletePersonFromSyncCommandValidator : AbstractValidator<DeletePersonFromSyncCommand>
{
    private readonly IPersonToSyncRepository _repository;

    public DeletePersonFromSyncCommandValidator(IPersonToSyncRepository repository)
    {
        _repository = repository ??
                      throw new ArgumentNullException(nameof(repository));

        RuleFor(x => x.AcePersonId)
            .NotEmpty()
            .WithMessage("Error_AmsPersonIdentifierIsMissing");

        // Equal minimum and maximum make this an exact-length check: 15 or 17 characters fail, 16
        // pass.
        RuleFor(x => x.AcePersonId)
            .MinimumLength(16)
            .MaximumLength(16)
            .WithMessage("Error_AmsPersonIdentifierBadValue");

        RuleFor(x => x.AcePersonId)
            .MustAsync(ValidateExistingAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(HttpStatusCode.NotFound.ToString());
    }

    private async Task<bool> ValidateExistingAsync(string acePersonId, CancellationToken cancellationToken)
    {
        var personsToSync = await _repository.GetByAceIdAsync(acePersonId, cancellationToken);
        return personsToSync is not null;
    }
}
