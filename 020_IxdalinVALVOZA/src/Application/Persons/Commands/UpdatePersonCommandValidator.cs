/*
 * Validates an update-person command with FluentValidation. The person model's own validator runs
 * alongside checks that the person ID and concurrency token are present and that the person
 * exists. Further rules check that the stored multi-device flag is not being changed, and that the
 * login ID is well formed, within the range for its user type and not used by another person. The
 * async rules query the person repository, the ranges service and the person and device assignment
 * services.
 */
using System.Globalization;
using System.Net;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Validators;
using FluentValidation;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class UpdatePersonCommandValidator : AbstractValidator<UpdatePersonCommand>
{
    private readonly IPersonRepository _repository;
    private readonly IPersonService _personService;
    private readonly IMultiUserRangesService _multiUserRangesService;
    private readonly IDeviceAssignmentService _deviceAssignmentService;
    
    public UpdatePersonCommandValidator(IPersonRepository repository,
        IMultiUserRangesService multiUserRangesService,
        IDeviceAssignmentService deviceAssignmentService,
        IPersonService personService)
    {
        _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        _multiUserRangesService = multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));
        _deviceAssignmentService = deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));
        _personService = personService ?? throw new ArgumentNullException(nameof(personService));
        RuleFor(x => x.PersonModel)
            .SetValidator(new PersonModelValidator());
        RuleFor(x => x.PersonModel.ValvozaPersonID)
            .NotEmpty()
            .WithMessage("Error_PersonIdentifierIsMissing");
        RuleFor(x => x.PersonModel.ConcurrencyToken)
            .NotEmpty()
            .WithMessage("Error_ConcurrencyTokenMissing");
        // This rule carries the NotFound status name as its error code, which sets it apart from
        // the other rules here.
        RuleFor(x => x.PersonModel.ValvozaPersonID)
            .MustAsync(ValidateExistsAsync)
            .WithMessage("Error_PersonNotFound")
            .WithErrorCode(HttpStatusCode.NotFound.ToString());
        // Rules on the whole model use WithName, so the error is reported under IsMultiDeviceUser
        // or MapUserID instead of PersonModel.
        RuleFor(x => x.PersonModel)
            .MustAsync((x, y) => IsMultiDeviceUserStateChangedAsync(x.ValvozaPersonID, x.IsMultiDeviceUser, y))
            .WithName(_ => nameof(PersonModel.IsMultiDeviceUser))
            .WithMessage("Error_ChangeUserType");
        RuleFor(x => x.PersonModel.MapUserID)
            .Must(ValidateLoginId)
            .WithMessage("Error_InvalidLoginId");
        RuleFor(x => x.PersonModel)
            .MustAsync((x, y) => ValidateLoginIdInRangeAsync(x.MapUserID, x.IsMultiDeviceUser, y))
            .WithName(_ => nameof(PersonModel.MapUserID))
            .WithMessage("Error_LoginIdOutOfRange");
        RuleFor(x => x.PersonModel)
            .MustAsync((x, y) => ValidateLoginIdNotInUseAsync(x.ValvozaPersonID, x.MapUserID, x.IsMultiDeviceUser, y))
            .WithName(_ => nameof(PersonModel.MapUserID))
            .WithMessage("Error_MultiPanelUserLoginIdInUse");
    }
    
    /// <summary>
    /// Empty login IDs pass here. Others must parse as a number from 5 to 998 inclusive, so "4"
    /// fails and "998" passes. NumberStyles.Number with a null provider parses in the current
    /// culture and also accepts surrounding white space.
    /// </summary>
    private bool ValidateLoginId(string? loginId)
    {
        if (string.IsNullOrEmpty(loginId))
        {
            return true;
        }
        
        var isParsed = int.TryParse(loginId, NumberStyles.Number, null, out int loginIdNumber);
        return isParsed && (loginIdNumber > 4 && loginIdNumber <= 998);
    }
    
    private Task<bool> ValidateExistsAsync(Guid personId, CancellationToken cancellationToken) =>
        _repository.ExistsAsync(personId, cancellationToken);
    
    private Task<bool> ValidateLoginIdInRangeAsync(string? loginId, bool? isMultiDeviceUser, CancellationToken cancellationToken)
    {
        // Without a user type or a login ID there is nothing to compare against a range, so the
        // rule passes; otherwise the type chooses which range applies.
        if (isMultiDeviceUser is null || string.IsNullOrEmpty(loginId))
        {
            return Task.FromResult(true);
        }

        return _multiUserRangesService.IsLoginInRangeAsync(loginId, isMultiDeviceUser.Value, cancellationToken);
    }
    
    private async Task<bool> ValidateLoginIdNotInUseAsync(Guid personId, string? loginId, bool? isMultiDeviceUser, CancellationToken cancellationToken)
    {
        if (isMultiDeviceUser is null || string.IsNullOrEmpty(loginId))
        {
            return true;
        }
        
        // Multi-device login IDs are checked against persons and local ones against device
        // assignments. Both services also receive the person ID.
        bool anyPersonWithLoginId = isMultiDeviceUser.Value 
            ? await _personService.IsMultiDeviceLoginIdAlreadyInUseAsync(loginId, personId, cancellationToken)
            : await _deviceAssignmentService.IsLocalDeviceLoginIdAlreadyInUseAsync(loginId, personId, cancellationToken);
        
        return !anyPersonWithLoginId;
    }
    
    private async Task<bool> IsMultiDeviceUserStateChangedAsync(Guid personId, bool? isMultiDeviceUser, CancellationToken cancellationToken)
    {
        // Fails only when the stored person has a non-null flag and the requested flag differs
        // from it, including a requested null. For example, stored true with requested false
        // fails, while a stored null accepts any value. A missing person passes here because
        // ValidateExistsAsync reports that case.
        if (await _repository.GetAsync(personId, cancellationToken) is { IsMultiDeviceUser: not null } existingPerson &&
            isMultiDeviceUser != existingPerson.IsMultiDeviceUser)
        {
            return false;
        }

        return true;
    }
}
