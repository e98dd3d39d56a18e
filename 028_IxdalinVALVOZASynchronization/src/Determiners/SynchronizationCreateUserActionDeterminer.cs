/*
 * Builds create-user requests for a person on each panel where the person is missing. A panel
 * qualifies when it is reached through one of the person's assignments, has current data, does not
 * list the person's login ID, and the login ID is a number inside the multi-user ranges. For each
 * assignment a base user model is mapped from the person and keyed by the login ID. It is routed
 * to the specific-device or group path. Each qualifying panel then gets a clone of that model
 * stamped with the panel's own user sync ID.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Extensions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

/// <summary>
/// Defines the <see cref="SynchronizationCreateUserActionDeterminer" />
/// </summary>
internal sealed class SynchronizationCreateUserActionDeterminer : ISynchronizationCreateUserActionDeterminer
{
    /// <summary>
    /// Turns a Person into the MapUserModelPost that forms the base of every create request.
    /// </summary>
    private readonly IMapper _mapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizationCreateUserActionDeterminer"/> class.
    /// </summary>
    /// <param name="mapper">The mapper<see cref="IMapper"/></param>
    public SynchronizationCreateUserActionDeterminer(IMapper mapper)
    {
        this._mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    /// <summary>
    /// The DetermineActions
    /// </summary>
    /// <param name="person">The person<see cref="Person"/></param>
    /// <param name="personAssignments">The personAssignments<see cref="IReadOnlyList{DeviceAssignment}"/></param>
    /// <param name="panelsCurrentData">The panelsCurrentData<see cref="IReadOnlyDictionary{Device, DeviceData}"/></param>
    /// <param name="devicesOfDeviceGroups">The devicesOfDeviceGroups<see cref="IReadOnlyDictionary{DeviceGroup, IReadOnlyList{Device}}"/></param>
    /// <param name="ranges">The ranges<see cref="IReadOnlyList{MultiUserRange}"/></param>
    /// <returns>The <see cref="IReadOnlyList{CreateUserAction}"/></returns>
    public IReadOnlyList<CreateUserAction> DetermineActions(
        Person person,
        IReadOnlyList<DeviceAssignment> personAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
        IReadOnlyList<MultiUserRange> ranges)
    {
        var actions = new List<CreateUserAction>();

        // Without an access record or a non-blank login ID there is nothing to key the panel user
        // by, so no action is made for any assignment.
        if (person.Access == null || string.IsNullOrWhiteSpace(person.Access.LoginID))
        {
            return actions;
        }

        // Results of all assignments are appended with no de-duplication, so a device reached
        // through two assignments, for example directly and through a group, gets two create
        // actions.
        foreach (DeviceAssignment personAssignment in personAssignments)
        {
            // A fresh base model is mapped for each assignment. Its Id is then overwritten with
            // the login ID, which is the key looked up in each panel's user list.
            var baseCreateUserModel = this._mapper.Map<MapUserModelPost>(person);
            baseCreateUserModel.Id = person.Access.LoginID;

            // The multi-user IDs are derived again from the ranges on each pass of the loop.
            IEnumerable<CreateUserAction> actionsForDeviceAssignment = IdentifyDevicesWithMissingPerson(
                personAssignment,
                panelsCurrentData,
                baseCreateUserModel,
                devicesOfDeviceGroups,
                ranges.GetMultiUserIds());

            actions.AddRange(actionsForDeviceAssignment);
        }

        return actions;
    }

    /// <summary>
    /// Routes by assignment type. A specific assignment without a device, a group assignment
    /// without a group, or any other type yields nothing.
    /// </summary>
    private static IEnumerable<CreateUserAction> IdentifyDevicesWithMissingPerson(
        DeviceAssignment personAssignment,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        MapUserModelPost baseCreateUserModel,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
        IReadOnlyList<int> loginIDsInRanges)
    {
        if (personAssignment.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && personAssignment.Device != null)
        {
            return IdentifyDevicesWithMissingPersonForSpecificAssignment(
                panelsCurrentData,
                personAssignment.Device,
                baseCreateUserModel,
                loginIDsInRanges);
        }

        if (personAssignment.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && personAssignment.DeviceGroup != null)
        {
            return IdentifyDevicesWithMissingPersonForGroupAssignment(
                panelsCurrentData,
                personAssignment.DeviceGroup,
                baseCreateUserModel,
                devicesOfDeviceGroups,
                loginIDsInRanges);
        }

        return Enumerable.Empty<CreateUserAction>();
    }

    /// <summary>
    /// Checks each device of the group and skips devices that have no entry in panelsCurrentData.
    /// The group must be a key of devicesOfDeviceGroups, or the indexer throws.
    /// </summary>
    private static List<CreateUserAction> IdentifyDevicesWithMissingPersonForGroupAssignment(
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        DeviceGroup deviceGroupForAssignment,
        MapUserModelPost baseCreateUserModel,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
        IReadOnlyList<int> loginIDsInRanges)
    {
        var actions = new List<CreateUserAction>();

        foreach (Device device in devicesOfDeviceGroups[deviceGroupForAssignment])
        {
            if (!panelsCurrentData.ContainsKey(device))
            {
                continue;
            }

            DeviceData panelCurrentData = panelsCurrentData[device];

            bool isUserRegisteredInPanel = UserIsRegisteredInPanel(baseCreateUserModel.Id, panelCurrentData.UserData);
            bool isUserInRange = UserIsInRange(baseCreateUserModel.Id, loginIDsInRanges);
            // Worked case: the login ID is "105", the panel's users lack the key "105", and 105 is
            // among the range IDs, so an action is made. If the panel already has "105", or 105
            // lies outside every range, nothing is added.
            if (!isUserRegisteredInPanel && isUserInRange)
            {
                var action = new CreateUserAction(
                    device,
                    MakeCopyOfCreateUserModelWithPanelCurrentSyncId(baseCreateUserModel, panelCurrentData.UserData.UserModelSyncID));
                actions.Add(action);
            }
        }

        return actions;
    }

    /// <summary>
    /// Applies the same test as the group path to the single device of a specific assignment. A
    /// device missing from panelsCurrentData gives an empty list.
    /// </summary>
    private static List<CreateUserAction> IdentifyDevicesWithMissingPersonForSpecificAssignment(
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        Device deviceForAssignment,
        MapUserModelPost baseCreateUserModel,
        IReadOnlyList<int> loginIDsInRanges)
    {
        var actions = new List<CreateUserAction>();

        if (!panelsCurrentData.ContainsKey(deviceForAssignment))
        {
            return actions;
        }

        DeviceData panelCurrentData = panelsCurrentData[deviceForAssignment];

        bool isUserRegisteredInPanel = UserIsRegisteredInPanel(baseCreateUserModel.Id, panelCurrentData.UserData);
        bool isUserInRange = UserIsInRange(baseCreateUserModel.Id, loginIDsInRanges);
        if (!isUserRegisteredInPanel && isUserInRange)
        {
            var action = new CreateUserAction(
                deviceForAssignment,
                MakeCopyOfCreateUserModelWithPanelCurrentSyncId(baseCreateUserModel, panelCurrentData.UserData.UserModelSyncID));
            actions.Add(action);
        }

        return actions;
    }

    /// <summary>
    /// A null Users dictionary counts as not registered. The lookup uses the string login ID as the
    /// dictionary key.
    /// </summary>
    private static bool UserIsRegisteredInPanel(string loginID, MapUserModelList mapUserModelList)
    {
        return mapUserModelList.Users != null && mapUserModelList.Users.ContainsKey(loginID);
    }

    private static bool UserIsInRange(string loginID, IReadOnlyList<int> loginIDsInRanges)
    {
        // A login ID that does not parse as an int, such as one containing letters, is never in
        // range, so no create action is ever made for it.
        return int.TryParse(loginID, out int intLoginID) && loginIDsInRanges.Contains(intLoginID);
    }

    /// <summary>
    /// Each action gets its own clone, so setting one panel's sync ID leaves the base model
    /// unchanged for the next device.
    /// </summary>
    private static MapUserModelPost MakeCopyOfCreateUserModelWithPanelCurrentSyncId(
        MapUserModelPost baseCreateUserModel,
        long userModelSyncId)
    {
        MapUserModelPost actionCreateUserModel = (MapUserModelPost)baseCreateUserModel.Clone();
        actionCreateUserModel.UserModelSyncID = userModelSyncId;

        return actionCreateUserModel;
    }
}
