/*
 * Validates a create-person command. The nested person model is checked by PersonModelValidator,
 * must not yet carry a concurrency token or an ACE person id, and has its login id checked
 * asynchronously against services. Both login checks pass without calling any service when
 * IsMultiDeviceUser is null or the login id is null or empty. Otherwise the flag decides which
 * range check and which uniqueness check apply.
 */
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Validators;
using FluentValidation;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class CreatePersonCommandValidator : AbstractValidator<CreatePersonCommand>
{
    private readonly IPersonService _personService;

    private readonly IMultiUserRangesService _multiUserRangesService;

    private readonly IDeviceAssignmentService _deviceAssignmentService;

    public CreatePersonCommandValidator(IMultiUserRangesService multiUserRangesService,
                                        IDeviceAssignmentService deviceAssignmentService, IPersonService personService)
    {
        _personService = personService ??
                         throw new ArgumentNullException(nameof(personService));
        _multiUserRangesService = multiUserRangesService ??
                                  throw new ArgumentNullException(nameof(multiUserRangesService));
        _deviceAssignmentService = deviceAssignmentService ??
                                  throw new ArgumentNullException(nameof(deviceAssignmentService));

        RuleFor(x => x.PersonModel)
            .SetValidator(new PersonModelValidator());

        RuleFor(x => x.PersonModel.ConcurrencyToken)
            .Null()
            .WithMessage("Error_ConcurrencyTokenNotAllowed");

        RuleFor(x => x.PersonModel.ACEPersonID)
            .Null()
            .WithMessage("Error_AmsPersonIdentifierNotAllowed");

        // The rule targets the whole PersonModel rather than MapUserID so the predicate can read
        // both the login id and the multi-device flag. WithName makes a failure carry the
        // MapUserID value as its display name.
        RuleFor(x => x.PersonModel)
            .MustAsync((x, y) => ValidateLoginIdInRangeAsync(x.MapUserID, x.IsMultiDeviceUser, y))
            .WithName(x => x.PersonModel.MapUserID)
            .WithMessage("Error_LoginIdOutOfRange");

        RuleFor(x => x.PersonModel)
            .MustAsync((x, y) => ValidateLoginIdNotInUseAsync(x.ValvozaPersonID, x.MapUserID, x.IsMultiDeviceUser, y))
            .WithName(x => x.PersonModel.MapUserID)
            .WithMessage("Error_MultiPanelUserLoginIdInUse");
    }

    private Task<bool> ValidateLoginIdInRangeAsync(string loginId, bool? isMultiDeviceUser,
                                                   CancellationToken cancellationToken)
    {
        if ((isMultiDeviceUser == null) ||
            string.IsNullOrEmpty(loginId))
        {
            return Task.FromResult(true);
        }

        // The flag is known to be non-null here, so the cast cannot fail, and the range service
        // receives the device mode as a plain bool.
        return _multiUserRangesService.IsLoginInRangeAsync(loginId, (bool)isMultiDeviceUser, cancellationToken);
    }

    private async Task<bool> ValidateLoginIdNotInUseAsync(Guid personId, string loginId,
                                                          bool? isMultiDeviceUser,
                                                          CancellationToken cancellationToken)
    {
        if ((isMultiDeviceUser == null) ||
            string.IsNullOrEmpty(loginId))
        {
            return true;
        }

        // True selects the person service's multi-device check and false selects the device
        // assignment service's local check. The person's own id is passed to both, and the rule
        // passes only when the login is reported as not in use.
        var inUse = (bool)isMultiDeviceUser
                        ? await _personService.IsMultiDeviceLoginIdAlreadyInUseAsync(loginId, personId,
                              cancellationToken)
                        : await _deviceAssignmentService.IsLocalDeviceLoginIdAlreadyInUseAsync(loginId,
                              personId, cancellationToken);

        return !inUse;
    }
}
