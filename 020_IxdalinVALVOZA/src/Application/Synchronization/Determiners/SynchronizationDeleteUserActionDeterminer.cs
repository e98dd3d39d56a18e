using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Maps;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
	/// <summary>
	/// Selects panel users to delete: unassigned or deleted-assignment users, minus newly created
	/// assignments, limited to multi-user range IDs.
	/// </summary>
	internal sealed class SynchronizationDeleteUserActionDeterminer : ISynchronizationDeleteUserActionDeterminer
	{
		/// <summary>
		/// Entscheidet, welche DeleteUser Befehle an welche Panels geschickt werden müssen.
		/// Berücksichtigt auch MultiUserRange Informationen des Panels.
		/// </summary>
		/// <param name="device">Das Panel, für welches eine Liste von aktuellen Aktionen zurückgegeben werden soll.</param>
		/// <param name="currentDeviceData">Die aktuell im Panel registrierten User.</param>
		/// <param name="assignments">Zuordnungen von Personen zu Kameras/Scharten.</param>
		/// <param name="ranges">Mögliche MultiUserRanges.</param>
		/// <param name="createdAssignments">Neu angelegte Zuordnungen, deren User nicht gelöscht werden dürfen.</param>
		public IReadOnlyList<DeleteUserAction> DetermineActions(
			Device device,
			MapUserModelList currentDeviceData,
			IEnumerable<FlattenedDeviceAssignment> assignments,
			IEnumerable<MultiUserRange> ranges,
			IEnumerable<Domain.AggregatesModel.DeviceAssignmentAggregate.DeviceAssignment> createdAssignments)
		{
			if (currentDeviceData.Users == null || !currentDeviceData.Users.Any())
			{
				return new List<DeleteUserAction>();
			}

			var deviceAssignments = assignments.Where(x => x.DeviceId.Equals(device.Id)).ToList();
			var createdDeviceAssignments = createdAssignments.Where(x => x.Device != null && x.Device.Equals(device)).ToList();

			return currentDeviceData.Users
				.Where(x => !deviceAssignments.Select(a => a.LoginID).Contains(x.Key) ||
						deviceAssignments.Any(y => y.IsDeleted && y.LoginID == x.Value.Id))
				.Where(x => !(createdDeviceAssignments.Select(c => c.Person.Access?.LoginID).Contains(x.Key)))
                .Where(x => ranges.GetMultiUserIds().Contains(CastLoginIDToInt(x.Key)))
                .Select(x => new DeleteUserAction(device,
					new MapDeleteUserModel { Id = x.Key }, deviceAssignments.FirstOrDefault(y => y.LoginID == x.Key)?.DeviceAssignmentId))
				.ToList();
		}

        private static int CastLoginIDToInt(string value)
        {
            try
            {
                var result = int.Parse(value);
                return result;
            }
            catch
            {
                // Any parse failure, including overflow or null, yields 0 instead of throwing.
                return 0;
            }
        }
    }
}
