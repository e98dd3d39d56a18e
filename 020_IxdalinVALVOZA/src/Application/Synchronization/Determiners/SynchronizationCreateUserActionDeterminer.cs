/*
 * Works out which panels must be sent a create-user command for one person, so that the person is
 * added wherever they are assigned but not yet registered. DetermineActions maps the person once
 * per assignment into a MapUserModelPost keyed by their LoginID. IdentifyDevicesWithMissingPerson
 * then picks a specific-device or group branch. Both branches keep a device only if it has current
 * panel data, the LoginID is absent from that panel's user list, and the numeric LoginID lies in
 * one of the multi-user ranges. Each resulting action carries its own clone of the model, stamped
 * with that panel's current UserModelSyncID.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
	/// <summary>
	/// Holds no state besides the mapper, so one instance can be reused across calls.
	/// </summary>
	internal sealed class SynchronizationCreateUserActionDeterminer : ISynchronizationCreateUserActionDeterminer
	{
		private readonly IMapper _mapper;

		public SynchronizationCreateUserActionDeterminer(IMapper mapper)
		{
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <summary>
		/// Entscheidet, welche CreateUser Befehle an welche Panels geschickt werden müssen,
		/// wenn eine Person in mehreren Ranges ist, welche das Panel verwaltet.
		/// </summary>
		/// <param name="person">
		/// Die Person, welche synchronisiert werden soll.
		/// </param>
		/// <param name="personAssignments">
		/// Die Zuordnung eines Person Objekts zu mehreren Zuordnungen (Person A ist z.B.
		/// in einer Gruppe zugeordnet und einer einzigen Kamera)
		/// </param>
		/// <param name="panelsCurrentData">
		/// Liste der Panels mit ihren aktuellen Daten auf User Ebene
		/// </param>
		/// <param name="devicesOfDeviceGroups">
		/// Die Geräte, welche zu den jeweiligen Gerätegruppen gehören
		/// </param>
		/// <param name="ranges">
		/// Mögliche MultiUserRanges
		/// </param>
		/// <returns>
		/// Eine Liste von Aktionen mit welche User an welche Panels zu schicken sind.
		/// </returns>
		public IReadOnlyList<CreateUserAction> DetermineActions(
			Person person,
			IReadOnlyList<DeviceAssignment> personAssignments,
			IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
			IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
			IReadOnlyList<MultiUserRange> ranges)
		{
			var result = new List<CreateUserAction>();
			// A person without access data or with a blank LoginID yields an empty list, because
			// the LoginID is the panel user key.
			if (person.Access == null || string.IsNullOrWhiteSpace(person.Access.LoginID))
			{
				return result;
			}

			// Actions from each assignment are appended without merging. A person assigned both to
			// a device and to a group containing it can therefore get two actions for that device.
			foreach (var assignment in personAssignments)
			{
				// The model is mapped anew for each assignment, so the one base model is shared
				// only among the devices of a single assignment.
				var createUserModel = _mapper.Map<MapUserModelPost>(person);
				createUserModel.Id = person.Access.LoginID;

				var partialResult = IdentifyDevicesWithMissingPerson(assignment, panelsCurrentData, createUserModel, devicesOfDeviceGroups, ranges.GetMultiUserIds());
				result.AddRange(partialResult);
			}

			return result;
		}

		private IEnumerable<CreateUserAction> IdentifyDevicesWithMissingPerson(
			DeviceAssignment personAssignment,
			IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
			MapUserModelPost baseCreateUserModel,
			IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
			IReadOnlyList<int> loginIDsInRanges)
		{
			// An assignment whose type does not match its populated reference, such as a group
			// assignment with a null DeviceGroup, falls through to the empty result.
			if (personAssignment.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && personAssignment.Device != null)
			{
				return IdentifyDevicesWithMissingPersonForSpecificAssignment(panelsCurrentData, personAssignment.Device, baseCreateUserModel, loginIDsInRanges);
			}

			if (personAssignment.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && personAssignment.DeviceGroup != null)
			{
				return IdentifyDevicesWithMissingPersonForGroupAssignment(panelsCurrentData, personAssignment.DeviceGroup, baseCreateUserModel, devicesOfDeviceGroups, loginIDsInRanges);
			}

			return Enumerable.Empty<CreateUserAction>();
		}

		private IEnumerable<CreateUserAction> IdentifyDevicesWithMissingPersonForGroupAssignment(
			IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
			DeviceGroup deviceGroupForAssignment,
			MapUserModelPost baseCreateUserModel,
			IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
			IReadOnlyList<int> loginIDsInRanges)
		{
			var result = new List<CreateUserAction>();

			// The indexer requires the group to be a key in devicesOfDeviceGroups, otherwise it
			// throws.
			var devicesOfGroup = devicesOfDeviceGroups[deviceGroupForAssignment];
			foreach (var device in devicesOfGroup)
			{
				// Devices of the group with no current panel data are skipped silently.
				if (panelsCurrentData.ContainsKey(device))
				{
					var panelCurrentData = panelsCurrentData[device];

					if (!UserIsRegisteredInPanel(baseCreateUserModel.Id, panelCurrentData.UserData) && UserIsInRange(baseCreateUserModel.Id, loginIDsInRanges))
					{
						// Each device gets its own copy, so differing sync IDs across the group's
						// panels do not overwrite each other on the shared base model.
						var createUserAction = new CreateUserAction(device, MakeCopyOfCreateUserModelWithPanelCurrentSyncId(baseCreateUserModel, panelCurrentData.UserData.UserModelSyncID));
						result.Add(createUserAction);
					}
				}
			}

			return result;
		}

		private IEnumerable<CreateUserAction> IdentifyDevicesWithMissingPersonForSpecificAssignment(
			IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
			Device deviceForAssignment,
			MapUserModelPost baseCreateUserModel,
			IReadOnlyList<int> loginIDsInRanges)
		{
			var result = new List<CreateUserAction>();
			// A specifically assigned device without current data produces no action.
			if (!panelsCurrentData.ContainsKey(deviceForAssignment))
			{
				return result;
			}

			var panelCurrentData = panelsCurrentData[deviceForAssignment];

			if (!UserIsRegisteredInPanel(baseCreateUserModel.Id, panelCurrentData.UserData) && UserIsInRange(baseCreateUserModel.Id, loginIDsInRanges))
			{
				var createUserAction = new CreateUserAction(deviceForAssignment, MakeCopyOfCreateUserModelWithPanelCurrentSyncId(baseCreateUserModel, panelCurrentData.UserData.UserModelSyncID));
				result.Add(createUserAction);
			}

			return result;
		}

		private static bool UserIsRegisteredInPanel(string loginID, MapUserModelList mapUserModelList)
		{
			// A null Users collection counts as not registered.
			return mapUserModelList.Users != null
				&& mapUserModelList.Users.ContainsKey(loginID);
		}

		/// <summary>
		/// Prüft, ob die numerische LoginID in der Liste der LoginIDs der Ranges enthalten ist.
		/// </summary>
		private static bool UserIsInRange(string loginID, IReadOnlyList<int> loginIDsInRanges)
		{
			// Non-numeric LoginIDs never match a range. For example, "A12" gives false, while
			// "0042" parses to 42 and is then looked up.
			if (!int.TryParse(loginID, out var intRepresentationOfLoginID))
			{
				return false;
			}

			return loginIDsInRanges.Contains(intRepresentationOfLoginID);
		}

		private MapUserModelPost MakeCopyOfCreateUserModelWithPanelCurrentSyncId(MapUserModelPost baseCreateUserModel, long userModelSyncId)
		{
			// Clone leaves baseCreateUserModel untouched, so it can still be copied again for the
			// next device.
			var createUserModel = (MapUserModelPost)baseCreateUserModel.Clone();
			createUserModel.UserModelSyncID = userModelSyncId;
			return createUserModel;
		}
	}
}
