/*
 * Works out, for one person, which panels need that person's multi device user record rewritten.
 * The base class first expands the person's specific and group assignments into devices. Then, for
 * each device whose current panel data lists the person's login ID, the panel's copy is compared
 * with the VALVOZA person. When the passcode, the other user data, or both differ, a
 * MapUserModelPost is built from the person through AutoMapper and wrapped in an action tagged
 * with the kind of change.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
    /// <summary>
    /// The <see cref="SynchronizationMultiDeviceUserDataActionDeterminer"/> type determines required actions to synchronize multi device user data between
    /// a <see cref="Person"/>'s devices and its assignments on VALVOZA, and the passcode assigned to it on Panels and VALVOZA.
    /// </summary>
    internal sealed class SynchronizationMultiDeviceUserDataActionDeterminer : SynchronizationMultiDeviceUserDataActionDeterminerBase, ISynchronizationMultiDeviceUserDataActionDeterminer
    {
        /// <summary>
        /// Used only to build the starting MapUserModelPost from a Person before identity and
        /// passcode fields are overwritten.
        /// </summary>
        private readonly IMapper _mapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizationMultiDeviceUserDataActionDeterminer"/> class.
        /// </summary>
        /// <param name="mapper"><see cref="IMapper"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any argument is <see langword="null"/>.
        /// </exception>
        public SynchronizationMultiDeviceUserDataActionDeterminer(IMapper mapper)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        /// <inheritdoc/>
        public IReadOnlyList<MultiDeviceUserSynchronizationAction> DetermineActions(Person person, IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
            IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            // Get devices from the Person assignments.
            var devices = GetDevicesFromAssignments(person, deviceAssignments, devicesOfDeviceGroups);

            var actions = new List<MultiDeviceUserSynchronizationAction>();

            actions.AddRange(CreateSynchronizationActions(person, devices, panelsCurrentData));

            return actions;
        }

        private IEnumerable<MultiDeviceUserSynchronizationAction> CreateSynchronizationActions(Person person, IEnumerable<DeviceToSynchronize> devices,
            IReadOnlyDictionary<Device, DeviceData> panelsCurrentData)
        {
            var actions = new List<MultiDeviceUserSynchronizationAction>();

            // Without access data, a non-blank login ID and a passcode the person cannot be
            // matched to a panel user, so no actions are produced.
            if (person.Access is null || string.IsNullOrWhiteSpace(person.Access.LoginID) || person.Passcode is null)
            {
                return actions;
            }

            foreach (var device in devices)
            {
                // Devices absent from panelsCurrentData, panels with no users dictionary, and
                // panels not listing this login ID are skipped, so actions are only made for users
                // already present on a panel.
                if (panelsCurrentData.ContainsKey(device.Device))
                {
                    var panelData = panelsCurrentData[device.Device];

                    if (panelData.UserData.Users == null)
                    {
                        continue;
                    }

                    if (panelData.UserData.Users.ContainsKey(person.Access.LoginID))
                    {
                        var personInPanel = panelData.UserData.Users[person.Access.LoginID];

                        if (personInPanel is null)
                        {
                            continue;
                        }

                        bool changedPasscode = !personInPanel.Passcode.Equals(person.Passcode.Value);
                        // The two checks are independent; together they decide whether an action
                        // is added and which action type it gets.
                        bool changedData = IdentifyChangesOnMultiDeviceUserData(personInPanel, person);

                        if (changedPasscode || changedData)
                        {
                            actions.Add(new MultiDeviceUserSynchronizationAction(device.Device,
                                MapPersonToMapUserModelPost(person, device, panelsCurrentData, person.Passcode.Value, person.Access.LoginID, personInPanel),
                                device.DeviceAssignment, DetermineActionType(changedPasscode, changedData)));
                        }
                    }
                }
            }

            return actions;
        }

        /// <summary>
        /// Reached only when at least one flag is true, so falling through to Data means only the
        /// data changed: false/true gives Data, true/false gives Passcode, true/true gives
        /// PasscodeAndData.
        /// </summary>
        private static MultiDeviceUserSynchronizationActionType DetermineActionType(bool changedPasscode, bool changedData)
        {
            if (changedPasscode && changedData)
            {
                return MultiDeviceUserSynchronizationActionType.PasscodeAndData;
            }
            else if (changedPasscode)
            {
                return MultiDeviceUserSynchronizationActionType.Passcode;
            }

            return MultiDeviceUserSynchronizationActionType.Data;
        }

        /// <summary>
        /// Reports no change only when every compared field matches: user type name lower-cased
        /// against the access type name, ActiveFrom against the start date formatted yyyy-MM-dd,
        /// ActiveUntil either blank on the panel or equal to the formatted end date, access model
        /// against the access profile name, and first and last name. A blank panel ActiveUntil
        /// counts as a match whatever end date VALVOZA holds.
        /// </summary>
        private static bool IdentifyChangesOnMultiDeviceUserData(MapUserModelListModel personInPanel, Person personInVALVOZA)
        {
            if (Enum.GetName(typeof(MapUserType), personInPanel.UserType)?.ToLower() == personInVALVOZA.Access?.AccessType.Name &&
                personInPanel.ActiveFrom == personInVALVOZA.Access?.AccessStartDate.ToString("yyyy-MM-dd") &&
                (personInPanel.ActiveUntil == null ||
                    string.IsNullOrWhiteSpace(personInPanel.ActiveUntil) ||
                    personInPanel.ActiveUntil.ToString() == personInVALVOZA.Access.AccessEndDate?.ToString("yyyy-MM-dd")) &&
                personInPanel.AccessModel == personInVALVOZA.Access.AccessProfile?.Name &&
                personInPanel.FirstName == personInVALVOZA.Name.FirstName &&
                personInPanel.LastName == personInVALVOZA.Name.LastName)
            {
                return false;
            }

            return true;
        }

        private MapUserModelPost MapPersonToMapUserModelPost(Person person, DeviceToSynchronize device, IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, string newPasscode,
            string loginID, MapUserModelListModel personInPanel)
        {
            // AutoMapper fills the post model from the person; the following lines force the login
            // ID and new passcode, clear PasscodeChangeRequested, and copy the IsOiiUser flags
            // from the panel's current record.
            var mapUser = _mapper.Map<MapUserModelPost>(person);

            mapUser.Id = loginID;
            mapUser.Passcode = newPasscode;
            mapUser.PasscodeChangeRequested = false;
            mapUser.IsOiiUser = personInPanel.IsOiiUser;
            mapUser.IsOiiUserKpUser = personInPanel.IsOiiUserKpUser;

            // CreateSynchronizationActions only calls this for devices already found in
            // panelsCurrentData, so from there the panel's UserModelSyncID is always copied.
            if (panelsCurrentData.ContainsKey(device.Device))
            {
                var panelData = panelsCurrentData[device.Device];

                mapUser.UserModelSyncID = panelData.UserData.UserModelSyncID;
            }

            return mapUser;
        }
    }
}
