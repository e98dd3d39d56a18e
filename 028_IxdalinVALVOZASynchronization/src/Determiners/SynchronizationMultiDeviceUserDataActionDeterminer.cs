/*
 * Finds panels whose stored copy of a person differs from the person's current data and builds an
 * update action for each one. The devices come from the base class, which pairs each reached
 * device with its assignment. Each device with current panel data that already lists the person's
 * login ID is compared on passcode and on six data fields. A mismatch yields an action tagged as
 * passcode, data or both. The action carries a freshly mapped user model with the panel's sync ID
 * and the panel's own OII flags.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal sealed class SynchronizationMultiDeviceUserDataActionDeterminer :
    SynchronizationMultiDeviceUserDataActionDeterminerBase,
    ISynchronizationMultiDeviceUserDataActionDeterminer
{
    private readonly IMapper _mapper;

    public SynchronizationMultiDeviceUserDataActionDeterminer(IMapper mapper)
    {
        this._mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public IReadOnlyList<MultiDeviceUserSynchronizationAction> DetermineActions(
        Person person,
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        var devices = GetDevicesFromAssignments(person, deviceAssignments, devicesOfDeviceGroups);
        var actions = new List<MultiDeviceUserSynchronizationAction>();

        actions.AddRange(CreateSynchronizationActions(person, devices, panelsCurrentData));

        return actions;
    }

    private List<MultiDeviceUserSynchronizationAction> CreateSynchronizationActions(
        Person person,
        IEnumerable<DeviceToSynchronize> devices,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
    {
        var actions = new List<MultiDeviceUserSynchronizationAction>();
        // A person lacking access, a non-blank login ID or a passcode produces no actions, since
        // both the panel lookup and the passcode comparison depend on them.
        if (person.Access == null || string.IsNullOrWhiteSpace(person.Access.LoginID) || person.Passcode == null)
        {
            return actions;
        }

        foreach (DeviceToSynchronize device in devices)
        {
            if (!panelsCurrentData.ContainsKey(device.Device))
            {
                continue;
            }

            DeviceData panelData = panelsCurrentData[device.Device];                   
            // Only users already registered on the panel are considered here. A device whose user
            // list is null or lacks the login ID is skipped.
            if (panelData.UserData.Users == null || !panelData.UserData.Users.ContainsKey(person.Access.LoginID))
            {
                continue;
            }

            var personInPanel = panelData.UserData.Users[person.Access.LoginID];
            if (personInPanel == null)
            {
                continue;
            }

            // The panel passcode is compared with Equals, so any difference in the text counts as
            // a passcode change.
            bool isPasscodeChanged = !personInPanel.Passcode.Equals(person.Passcode.Value);
            bool isDataChanged = IdentifyChangesOnMultiDeviceUserData(personInPanel, person);

            // A device where neither the passcode nor the data differs gets no action, so running
            // again against an up-to-date panel produces nothing.
            if (isPasscodeChanged || isDataChanged)
            {
                actions.Add(new MultiDeviceUserSynchronizationAction(
                    device.Device,
                    MapPersonToMapUserModelPost(
                        person,
                        device,
                        panelsCurrentData,
                        person.Passcode.Value,
                        person.Access.LoginID,
                        personInPanel),
                    device.DeviceAssignment,
                    DetermineActionType(isPasscodeChanged, isDataChanged)));
            }
        }

        return actions;
    }

    /// <summary>
    /// Both flags true gives PasscodeAndData and only the passcode gives Passcode. Otherwise the
    /// result is Data, which the caller reaches only when the data changed.
    /// </summary>
    private static MultiDeviceUserSynchronizationActionType DetermineActionType(bool changedPasscode, bool changedData)
    {
        if (changedPasscode && changedData)
        {
            return MultiDeviceUserSynchronizationActionType.PasscodeAndData;
        }

        if (changedPasscode)
        {
            return MultiDeviceUserSynchronizationActionType.Passcode;
        }

        return MultiDeviceUserSynchronizationActionType.Data;
    }

    private static bool IdentifyChangesOnMultiDeviceUserData(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        // Any one of the six fields differing counts as a data change. The checks stop at the
        // first mismatch.
        if (IsSameUserType(personInPanel, personInVALVOZA) && IsSameActiveFrom(personInPanel, personInVALVOZA) &&
            IsSameActiveUntil(personInPanel, personInVALVOZA) && IsSameAccessModel(personInPanel, personInVALVOZA) &&
            IsSameFirstName(personInPanel, personInVALVOZA) && IsSameLastName(personInPanel, personInVALVOZA))
        {
            return false;
        }

        return true;
    }

    private static bool IsSameUserType(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        // The panel's enum member name is lowercased before comparing, but the access type name is
        // used as is, so the two match only when that name is all lowercase.
        return Enum.GetName(typeof(MapUserType), personInPanel.UserType)?.ToLower() == personInVALVOZA.Access?.AccessType.Name;
    }

    private static bool IsSameActiveFrom(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        // Dates are compared as text in year-month-day form with dashes, so the panel value must
        // be stored in exactly that format to match.
        return personInPanel.ActiveFrom == personInVALVOZA.Access?.AccessStartDate.ToString("yyyy-MM-dd");
    }

    private static bool IsSameActiveUntil(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        // A null or blank ActiveUntil on the panel never matches, even when the person has no end
        // date, so that case always counts as a data change.
        return personInPanel.ActiveUntil is not null && !string.IsNullOrWhiteSpace(personInPanel.ActiveUntil) 
                                                     && personInPanel.ActiveUntil.ToString() == personInVALVOZA.Access.AccessEndDate?.ToString("yyyy-MM-dd");
    }

    private static bool IsSameAccessModel(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        // Compares the panel's access model with the access profile's name. A person without a
        // profile matches only a null access model.
        return personInPanel.AccessModel == personInVALVOZA.Access.AccessProfile?.Name;
    }

    private static bool IsSameFirstName(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        return personInPanel.FirstName == personInVALVOZA.Name.FirstName;
    }

    private static bool IsSameLastName(MapUserModelListModel personInPanel, Person personInVALVOZA)
    {
        return personInPanel.LastName == personInVALVOZA.Name.LastName;
    }

    private MapUserModelPost MapPersonToMapUserModelPost(Person person,
                                                         DeviceToSynchronize device,
                                                         IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
                                                         string newPasscode,
                                                         string loginID,
                                                         MapUserModelListModel personInPanel)
    {
        // The outgoing model starts from the mapper, then has its key and passcode set explicitly
        // from the checked login ID and the person's passcode.
        MapUserModelPost sendModel = this._mapper.Map<MapUserModelPost>(person);
        sendModel.Id = loginID;
        sendModel.Passcode = newPasscode;
        // PasscodeChangeRequested is cleared. The two OII flags are copied from the panel record,
        // so the update keeps the panel's values for them rather than whatever the mapper
        // produced.
        sendModel.PasscodeChangeRequested = false;
        sendModel.IsOiiUser = personInPanel.IsOiiUser;
        sendModel.IsOiiUserKpUser = personInPanel.IsOiiUserKpUser;

        // The caller has already confirmed the device is in panelsCurrentData. The sync ID is
        // taken from that panel's user data.
        if (panelsCurrentData.ContainsKey(device.Device))
        {
            DeviceData panelData = panelsCurrentData[device.Device];
            {
                sendModel.UserModelSyncID = panelData.UserData.UserModelSyncID;
            }
        }

        return sendModel;
    }
}
