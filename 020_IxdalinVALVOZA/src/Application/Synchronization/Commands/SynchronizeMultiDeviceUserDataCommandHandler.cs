/*
 * Runs a multi-device user synchronization command. For each person marked as a multi-device user,
 * it asks the determiner for actions and sends every action to its device through the device
 * provider, with actions running concurrently. It then merges the results into one list per
 * device. After each successful update, the cached panel data in the request is changed in place,
 * and that same cache is passed to the determiner for later persons. A failing action becomes a
 * failed result. An exception outside the actions ends the loop early, but the results gathered up
 * to that point are still returned.
 */
using Ixdalin.VALVOZA.Application.Synchronization.Determiners;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;
using Ixdalin.VALVOZA.Providers;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
	/// <summary>
	/// Handler for the <see cref="SynchronizeMultiDeviceUserDataCommand"/>.
	/// </summary>
	internal sealed class SynchronizeMultiDeviceUserDataCommandHandler : IRequestHandler<SynchronizeMultiDeviceUserDataCommand, SynchronizationMediatorResponse>
	{
		private readonly ILogger<SynchronizeMultiDeviceUserDataCommandHandler> _logger;
		private readonly IDeviceProvider _deviceProvider;
		private readonly ISynchronizationMultiDeviceUserDataActionDeterminer _synchronizationDeterminer;

		/// <summary>
		/// Initializes a new instance of the <see cref="SynchronizeMultiDeviceUserDataCommandHandler"/> class.
		/// </summary>
		/// <param name="logger">Logger for logging synchronize multi device user data processing.</param>
		/// <param name="deviceProvider">Device provider to execute a user data synchronization.</param>
		/// <param name="synchronizationDeterminer">Synchronization determiner to determine synchronization actions.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when <paramref name="logger"/>, <paramref name="deviceProvider"/> or <paramref name="synchronizationDeterminer"/> is null.
		/// </exception>
		public SynchronizeMultiDeviceUserDataCommandHandler(
			ILogger<SynchronizeMultiDeviceUserDataCommandHandler> logger,
			IDeviceProvider deviceProvider,
			ISynchronizationMultiDeviceUserDataActionDeterminer synchronizationDeterminer)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
			_synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
		}

		/// <inheritdoc/>
		public async Task<SynchronizationMediatorResponse> Handle(SynchronizeMultiDeviceUserDataCommand request, CancellationToken cancellationToken)
		{
			if (request is null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			_logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeMultiDeviceUserDataCommandHandler));

			var response = new Dictionary<Device, List<SynchronizationResult>>();
			try
			{
				// Only persons whose IsMultiDeviceUser is true are handled; a null or false flag
				// skips the person.
				foreach (var person in request.SynchronizationData.DeviceAssignments.Keys.Where(x => x.IsMultiDeviceUser.HasValue && x.IsMultiDeviceUser.Value))
				{
					// Cancellation is checked once per person. The resulting
					// OperationCanceledException is caught by the catch below, so the caller gets
					// the partial response rather than an exception.
					cancellationToken.ThrowIfCancellationRequested();

					var multiDeviceUserActions = _synchronizationDeterminer.DetermineActions(
						person,
						request.SynchronizationData.DeviceAssignments,
						request.SynchronizationData.PanelsCurrentData,
						request.SynchronizationData.DevicesOfDeviceGroups);

					if (multiDeviceUserActions is not null && multiDeviceUserActions.Any())
					{
						var passcodeResults = await SynchronizeUserDataAsync(multiDeviceUserActions, request.SynchronizationData, cancellationToken);
						// The per-action results come back as flat device/result pairs, so they
						// are grouped by device. For example, a PasscodeAndData action on device A
						// yields two pairs, which become A mapped to a list of two results.
						var resultDictionary = passcodeResults.GroupBy(result => result.Key).ToDictionary(group => group.Key, group => group.Select(result => result.Value).ToList());
						foreach (var result in resultDictionary)
						{
							// Results are merged rather than overwritten, because the same device
							// can receive actions for several persons in this loop.
							if (response.ContainsKey(result.Key))
							{
								response[result.Key].AddRange(result.Value);
							}
							else
							{
								response.Add(result.Key, result.Value);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogError(e, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
			}

			// Each list is wrapped as IReadOnlyList in a read-only dictionary. This also runs
			// after a caught failure, so the response holds whatever was collected.
			return new SynchronizationMediatorResponse(
				new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
		}

		private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeUserDataAsync(
			IEnumerable<MultiDeviceUserSynchronizationAction> listOfActions,
			SynchronizationData synchronizationData,
			CancellationToken cancellationToken)
		{
			var listOfSynchronizationResults = new List<KeyValuePair<Device, SynchronizationResult>>();
			try
			{
				// Select is lazy; Task.WhenAll enumerates it and starts every action before
				// awaiting any of them.
				var synchronizationTasks = listOfActions.Select((passcodeAction) => SynchronizeUserDataAsync(passcodeAction, synchronizationData, cancellationToken));
				// Each per-action call turns its own exceptions into failed results, so WhenAll
				// normally completes. If something still throws here, the catch leaves the list
				// empty and no results are returned for this person.
				var results = await Task.WhenAll(synchronizationTasks);
				listOfSynchronizationResults.AddRange(results.SelectMany(result => result));
			}
			catch (Exception e)
			{
				_logger.LogError(e, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
			}

			return listOfSynchronizationResults;
		}

		private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeUserDataAsync(
			MultiDeviceUserSynchronizationAction action,
			SynchronizationData synchronizationData,
			CancellationToken cancellationToken)
		{
			try
			{
				// A PasscodeAndData action passes both checks, so it logs both messages before one
				// UpdateUserAsync call.
				if (IsADataSync(action))
				{
					_logger.LogInformation("Updating user data for login ID {LoginId} in panel {Panel}.", action.UserData.Id, action.Device.Name);
				}

				if (IsPasscodeSync(action))
				{
					_logger.LogInformation("Updating passcode for login ID {LoginId} in panel {Panel}.", action.UserData.Id, action.Device.Name);
				}

				var response = await _deviceProvider.UpdateUserAsync(action.Device, action.UserData, cancellationToken);
				// A null reply is treated as no response. ErrorResults is called without an
				// exception, so it falls back to DeviceNotRespondingException.
				if (response is null)
				{
					return ErrorResults(action);
				}

				// The cache is changed only after the device has returned a reply, so it never
				// reflects an update the device did not confirm.
				UpdateCacheInformation(synchronizationData.PanelsCurrentData, response, action);

				var results = new List<KeyValuePair<Device, SynchronizationResult>>();
				// The result count follows the action type: PasscodeAndData gives two results
				// (SetUserData and SetPasscode), Data or Passcode gives one, and any other type
				// gives none.
				if (IsADataSync(action))
				{
					results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device, SynchronizationResult.Success(SynchronizationAction.SetUserData, action.DeviceAssignment)));
				}

				if (IsPasscodeSync(action))
				{
					results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device, SynchronizationResult.Success(SynchronizationAction.SetPasscode, action.DeviceAssignment)));
				}

				return results;
			}
			catch (Exception e)
			{
				_logger.LogError(e, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
				// The exception is stored in the failed results instead of being rethrown, so one
				// failing device does not stop the other concurrent actions.
				return ErrorResults(action, e);
			}
		}

		private static bool IsADataSync(MultiDeviceUserSynchronizationAction action)
		{
			return action.ActionType is MultiDeviceUserSynchronizationActionType.PasscodeAndData or MultiDeviceUserSynchronizationActionType.Data;
		}

		private static bool IsPasscodeSync(MultiDeviceUserSynchronizationAction action)
		{
			return action.ActionType is MultiDeviceUserSynchronizationActionType.PasscodeAndData or MultiDeviceUserSynchronizationActionType.Passcode;
		}

		private static List<KeyValuePair<Device, SynchronizationResult>> ErrorResults(MultiDeviceUserSynchronizationAction action, Exception? exception = null)
		{
			var results = new List<KeyValuePair<Device, SynchronizationResult>>();
			// Every failure is reported as CommunicationError. When no exception was caught, a
			// DeviceNotRespondingException is created so that each failed result carries one.
			exception ??= new DeviceNotRespondingException();

			// The failed results mirror the success results, one per sync kind in the action, so
			// callers get the same entries whether the update worked or not.
			if (IsADataSync(action))
			{
				results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device, SynchronizationResult.Failed(SynchronizationAction.SetUserData, SynchronizationErrorType.CommunicationError, exception, action.DeviceAssignment)));
			}

			if (IsPasscodeSync(action))
			{
				results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device, SynchronizationResult.Failed(SynchronizationAction.SetPasscode, SynchronizationErrorType.CommunicationError, exception, action.DeviceAssignment)));
			}

			return results;
		}

		private static void UpdateCacheInformation(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, MapUserModelSyncIDModel response, MultiDeviceUserSynchronizationAction action)
		{
			// The sync ID from the device is saved before the user lookup, so it is updated even
			// when the user is not found in the cached user list.
			panelsCurrentData[action.Device].UserData!.UserModelSyncID = response.UserModelSyncID;
			// Users are looked up by the action's user Id; a missing Users collection or missing
			// entry gives null and ends the cache update.
			var userFromCache = panelsCurrentData[action.Device].UserData?.Users?.GetValueOrDefault(action.UserData.Id);

			if (userFromCache is null)
			{
				return;
			}

			// Only the fields that match the action type are copied. A Passcode-only action leaves
			// the cached name, active period, user type and access model untouched.
			if (IsPasscodeSync(action))
			{
				userFromCache.Passcode = action.UserData.Passcode;
			}

			if (IsADataSync(action))
			{
				userFromCache.FirstName = action.UserData.FirstName;
				userFromCache.LastName = action.UserData.LastName;
				userFromCache.ActiveFrom = action.UserData.ActiveFrom;
				userFromCache.ActiveUntil = action.UserData.ActiveUntil;
				userFromCache.UserType = action.UserData.UserType;
				userFromCache.AccessModel = action.UserData.AccessModel;
			}
		}
	}
}
