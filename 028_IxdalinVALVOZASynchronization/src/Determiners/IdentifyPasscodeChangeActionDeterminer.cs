/*
 * Decides whether a person's passcode on the panels needs a change action by comparing the
 * passcode stored on each panel for the person's login ID with the person's passcode data.
 * DetermineAction gathers the person's devices through the base class helper, then
 * CreateSynchronizationActions walks them and returns an action for the first mismatching panel,
 * or null.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal sealed class IdentifyPasscodeChangeActionDeterminer :
    SynchronizationMultiDeviceUserDataActionDeterminerBase,
    IIdentifyPasscodeChangeActionDeterminer
{
    private readonly IHashing _hashing;
    public IdentifyPasscodeChangeActionDeterminer(IHashing hashing)
    {
        _hashing = hashing ?? throw new ArgumentNullException(nameof(hashing));
    }

    public PasscodeChangeAction? DetermineAction(
        Person person,
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        // Without a login ID there is no key to look the person up in the panel user lists, so no
        // action is possible.
        if (person.Access is null || person.Access.LoginID is null)
        {
            return null;
        }

        List<DeviceToSynchronize> devicesToSynchronizeIfInconsistent =
            GetDevicesFromAssignments(person, deviceAssignments, devicesOfDeviceGroups);
        return CreateSynchronizationActions(person, person.Access.LoginID, devicesToSynchronizeIfInconsistent, panelsCurrentData);
    }

    private PasscodeChangeAction? CreateSynchronizationActions(
        Person person,
        string loginId,
        IEnumerable<DeviceToSynchronize> devices,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
    {
        // Devices with no current data, or with no user under this login ID, are skipped. The loop
        // stops at the first mismatch, so later devices are not checked.
        foreach (Device device in devices.Select(x => x.Device))
        {
            if (panelsCurrentData.ContainsKey(device))
            {
                DeviceData currentData = panelsCurrentData[device];
                if (currentData.UserData.Users is not null && currentData.UserData.Users.ContainsKey(loginId))
                {
                    MAP5000.Integration.Models.Maps.MapUserModelListModel? currentUser = currentData.UserData.Users[loginId];

                    // A mismatch needs the panel value to differ from both the current Value and
                    // the hashed PreviousValue. For example, if the panel holds 1234, Value is
                    // 5678 and PreviousValue matches 1234, no action is produced.
                    if (currentUser is not null &&
                        person.Passcode is not null &&
                        !currentUser.Passcode.Equals(person.Passcode.Value) &&
                        !_hashing.CompareWithHashedString(person.Passcode.PreviousValue, currentUser.Passcode))
                    {
                        // The action carries the passcode read from the panel, not the person's
                        // passcode.
                        return new PasscodeChangeAction(currentUser.Passcode);
                    }
                }
            }
        }

        // Also reached when there are no devices.
        return null;
    }
}
