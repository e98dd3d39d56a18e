/*
 * Applies an edited person model to a stored person. The handler loads the person, splits the
 * model into access, smart-key, language and name parts, and resolves the model's authorizations
 * into devices and device groups. All of these go to the assignment service in one update call.
 * For a local panel user with a login ID, it then creates a local user from the first
 * authorization. Changes are persisted only after both steps, and a failure in any step is logged
 * and returned as a failure result.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Processors;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class UpdatePersonCommandHandler(
    ILogger<UpdatePersonCommandHandler> logger,
    IPersonService personService,
    IDeviceService deviceService,
    IMapper mapper,
    IDeviceGroupRepository deviceGroupRepository,
    IPersonDeviceAssignmentService personDeviceAssignmentService,
   ILocalUserProcessor localUserProcessor)
    : IRequestHandler<UpdatePersonCommand, ResultModel<PersonModel>>
{
    private readonly ILogger<UpdatePersonCommandHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));

    private readonly IPersonService _personService = personService ?? throw new ArgumentNullException(nameof(personService));

    private readonly IDeviceService _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));

    private readonly IMapper _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));

    private readonly IDeviceGroupRepository _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
    private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));
    private readonly ILocalUserProcessor _localUserProcessor = localUserProcessor ?? throw new ArgumentNullException(nameof(localUserProcessor));

    public async Task<ResultModel<PersonModel>> Handle(UpdatePersonCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdatePersonCommandHandler));

        try
        {
            var model = request.PersonModel;
            
            var existingPerson = await _personService.GetValvozaPersonAsync(model.ValvozaPersonID, cancellationToken);
            if (existingPerson is null)
            {
                // An unknown person ID ends the command with a not-found failure before anything
                // is mapped or updated.
                return ResultModel<PersonModel>.FailureModelResultNotFound(new PersonNotFoundException());
            }

            // A local panel user means IsMultiDeviceUser is explicitly false. A null flag counts
            // as neither type, so it skips the local user step below.
            bool isLocalPanelUser = model.IsMultiDeviceUser is not null && model.IsMultiDeviceUser.Value == false;

            var personAccess = _mapper.Map<PersonAccess>(model);
            // Smart-key data is mapped only when the model carries a profile; otherwise null is
            // passed to the update.
            var personSmartKey = model.SmartKeyProfile is not null ? _mapper.Map<PersonSmartKey>(model) : null;
            var personLanguage = _mapper.Map<PersonLanguage>(model);
            var personName = _mapper.Map<PersonName>(model);
            var loginID = model.MapUserID;
            // The helper silently drops authorizations whose device or group is not found, so
            // these lists can be shorter than the input.
            var (devices, deviceGroups) = await GetGroupsAndDevicesForAssignments(model.MapAuthorizations, cancellationToken);
            
            // A missing concurrency token is replaced by an empty array instead of being passed as
            // null.
            await _personDeviceAssignmentService.UpdatePersonAndDeviceAssignmentsAsync(existingPerson, model.ConcurrencyToken ?? [], personSmartKey, model.PhoneNumber, false, 
                model.Passcode, model.IsMultiDeviceUser, null, personName, personAccess, personLanguage, devices, deviceGroups, cancellationToken);
            
            if (isLocalPanelUser)
            {
                // Only the first authorization is used to create the local user. For example, with
                // two authorizations on different devices, only the first gets a local user.
                // Having no authorizations or an empty login ID skips creation, even for a local
                // panel user.
                if ( model.MapAuthorizations?.Count > 0 && !String.IsNullOrEmpty(loginID))
                {
                    await _localUserProcessor.CreateLocalUserAsync(model.MapAuthorizations[0], existingPerson, loginID, cancellationToken);
                }
            }
            
            // Persisting is reached only if the update and the optional local user creation both
            // completed without throwing; an earlier exception jumps to the catch block without
            // persisting.
            await _personDeviceAssignmentService.PersistChangesAsync(cancellationToken);

            // The result is mapped from the loaded person object that was passed to the update,
            // not from the incoming model.
            return ResultModel<PersonModel>.SuccessModelResult(_mapper.Map<PersonModel>(existingPerson));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdatePersonCommandHandler));

            return ResultModel<PersonModel>.FailureModelResult(ex);
        }
    }
    
    /// <summary>
    /// Splits the authorizations by IsGroupAssignment. Group entries are looked up in the group
    /// repository and the rest through the device service, one awaited lookup per entry, in list
    /// order.
    /// </summary>
    private async Task<(List<Device> devices, List<DeviceGroup> deviceGroups)> GetGroupsAndDevicesForAssignments(List<MapAuthorizationModel> authorizations, 
        CancellationToken cancellationToken)
    {
        var devices = new List<Device>();
        var deviceGroups = new List<DeviceGroup>();
    
        // Null or empty authorizations produce two empty lists.
        if (authorizations?.Count > 0)
        {
            var firstAuth = authorizations.FirstOrDefault();
            // A null first entry ends the lookup with empty lists, even when later entries exist.
            if (firstAuth is null)
            {
                return (devices, deviceGroups);
            }
            
            foreach (var auth in authorizations.Where(ma => ma.IsGroupAssignment))
            {
                if (await _deviceGroupRepository.GetAsync(auth.DeviceOrDeviceGroupID, cancellationToken) is { } g)
                {
                    deviceGroups.Add(g);
                }
            }

            foreach (var auth in authorizations.Where(ma => !ma.IsGroupAssignment))
            {
                if (await _deviceService.GetDeviceAsync(auth.DeviceOrDeviceGroupID, cancellationToken) is { } d)
                {
                    devices.Add(d);
                }
            }
        }

        return (devices, deviceGroups);
    }
}
