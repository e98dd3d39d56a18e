/*
 * Decides whether a person's passcode on any assigned panel differs from the one held for that
 * person, so that the panel's value can be taken over. DetermineAction checks for a login ID,
 * gathers the person's devices through the base class, and passes them with each panel's current
 * user data to CreateSynchronizationActions. That method scans the devices in order and stops at
 * the first panel that qualifies; if none does, the result is null.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Models.Devices;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
    /// <summary>
    /// Identifies <see cref="PasscodeChangeAction"/>
    /// <seealso cref="IdentifyPasscodeChangeActionDeterminer"/>
    /// </summary>
    internal sealed class IdentifyPasscodeChangeActionDeterminer : SynchronizationMultiDeviceUserDataActionDeterminerBase, IIdentifyPasscodeChangeActionDeterminer
    {
        /// <summary>
        /// Compares the person's previous passcode with the passcode read from the panel.
        /// </summary>
        private readonly ICryptographer _cryptographer;

        /// <summary>
        /// Create new instance of <see cref="IdentifyPasscodeChangeActionDeterminer"/>
        /// </summary>
        /// <param name="cryptographer"><see cref="ICryptographer"/></param>
        public IdentifyPasscodeChangeActionDeterminer(
            ICryptographer cryptographer)
        {
            _cryptographer = cryptographer ?? throw new System.ArgumentNullException(nameof(cryptographer));
        }

        /// <summary>
        /// <seealso cref="IIdentifyPasscodeChangeActionDeterminer.DetermineAction(Person, System.Collections.Generic.IReadOnlyDictionary{Person, System.Collections.Generic.IReadOnlyList{DeviceAssignment}}, System.Collections.Generic.IReadOnlyDictionary{Device, DeviceData}, System.Collections.Generic.IReadOnlyDictionary{DeviceGroup, System.Collections.Generic.IReadOnlyList{Device}})"/>
        /// </summary>
        public PasscodeChangeAction DetermineAction(
            Person person,
            System.Collections.Generic.IReadOnlyDictionary<Person, System.Collections.Generic.IReadOnlyList<DeviceAssignment>> deviceAssignments,
            System.Collections.Generic.IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
            System.Collections.Generic.IReadOnlyDictionary<DeviceGroup, System.Collections.Generic.IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            // Panel users are looked up by login ID, so a person without access data or a login ID
            // cannot be matched and gets no action.
            if (person.Access == null || person.Access.LoginID == null)
            {
                return null;
            }

            // Devices come from the person's assignments, with device groups expanded through
            // devicesOfDeviceGroups.
            var devices = GetDevicesFromAssignments(
                person,
                deviceAssignments,
                devicesOfDeviceGroups);

            return CreateSynchronizationActions(
                person,
                person.Access.LoginID,
                devices,
                panelsCurrentData);
        }

        private PasscodeChangeAction CreateSynchronizationActions(
            Person person,
            string loginId,
            System.Collections.Generic.IEnumerable<DeviceToSynchronize> devices,
            System.Collections.Generic.IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
        {
            // Only the first qualifying device counts, so the action carries that panel's passcode
            // even if other panels hold other values.
            foreach (var device in devices.Select(x => x.Device))
            {
                // Devices with no current data read from the panel are skipped.
                if (panelsCurrentData.ContainsKey(device))
                {
                    var panelCurrentUserData = panelsCurrentData[device];
                    // The login ID is the key into the panel's user table; a missing table or
                    // missing key skips the device.
                    if (panelCurrentUserData.UserData.Users != null && panelCurrentUserData.UserData.Users.ContainsKey(loginId))
                    {
                        var currentUser = panelCurrentUserData.UserData.Users[loginId];
                        // A change is reported only when the panel passcode differs from the
                        // person's current value and the cryptographer does not find it equal to
                        // the person's previous value, so a panel still holding the old passcode
                        // raises no action.
                        if (currentUser != null &&
                            person.Passcode != null &&
                            !currentUser.Passcode.Equals(person.Passcode.Value) &&
                            !_cryptographer.CompareWithHashedString(person.Passcode.PreviousValue, currentUser.Passcode))
                        {
                            // The action carries the passcode found on the panel.
                            return new PasscodeChangeAction(currentUser.Passcode);
                        }
                    }
                }
            }

            // Null means no assigned panel holds a different passcode for this login.
            return null;
        }
    }
}
