/*
 * Translates the platform access client's models into the wrapper's contracts; the connector
 * passes a provider of this type to AcsDescriptors. AcsMappingProviderBase declares the
 * operations, and DefaultAcsMappingProvider implements them by string comparison. It classifies
 * devices by their DeviceFamily and expands wrapper commands into platform command IDs. It also
 * turns access events into typed IAcsEvent objects by matching event-type categories, and it reads
 * door states from state-value categories. The credential, name and reason helpers supply empty
 * strings in place of nulls, so the events built here carry non-null text fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using log4net;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper
{
	/// <summary>
	/// Abstract contract with one member per mapping question; the connector takes this base type,
	/// so a different provider can replace the default one.
	/// </summary>
	internal abstract class AcsMappingProviderBase
	{
		public abstract bool IsAccessServer(DeviceType deviceType);

		public abstract bool IsController(DeviceType deviceType);

		public abstract bool IsEntrance(DeviceType deviceType);

		public abstract bool IsDoor(DeviceType deviceType);

		public abstract bool IsReader(DeviceType deviceType);

		public abstract bool IsControllerRelay(DeviceType deviceType);

		public abstract bool IsControllerInput(DeviceType deviceType);

		public abstract bool VideoVerificationEnabled(Device device);

		public abstract IEnumerable<string> GetCommandIds(IAcsCommand command);

		public abstract IAcsEvent CreateAcsEvent(AcsEvent evt, EventType eventType);

		public abstract IEnumerable<IAcsEvent> CreateAcsEvents(State deviceState, StateType stateType);

		public abstract string GetCredentialId(AcsEvent evt);

		public abstract string GetFirstName(AcsEvent evt);

		public abstract string GetLastName(AcsEvent evt);

		public abstract DateTime GetAccessRequestExpirationTimeUtc(AcsEvent evt);

		public abstract AcsAccessDeniedReason GetAccessDeniedReason(EventType eventType);

		public abstract string GetAccessDeniedReason(AcsEvent evt);

		public abstract string GetAccessGrantedReason(AcsEvent evt);
	}

	internal partial class DefaultAcsMappingProvider : AcsMappingProviderBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(DefaultAcsMappingProvider));

		/// <summary>
		/// One minute, added to the current UTC time when an access request event carries no
		/// expiration time.
		/// </summary>
		private static readonly TimeSpan DefaultExpirationTime = TimeSpan.FromMinutes(1d);

		/// <summary>
		/// Each family check is an ordinal, case-sensitive string equality. Because the seven
		/// checks compare against distinct strings, a device type satisfies at most one of them.
		/// </summary>
		public override bool IsAccessServer(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.AccessServer";
		}

		public override bool IsController(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.AccessController";
		}

		public override bool IsEntrance(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.Entrance";
		}

		public override bool IsDoor(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.Door";
		}

		public override bool IsReader(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.Reader";
		}

		public override bool IsControllerRelay(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.DigitalOutput";
		}

		public override bool IsControllerInput(DeviceType deviceType)
		{
			return deviceType.DeviceFamily == "DeviceFamilies.DigitalInput";
		}

		/// <summary>
		/// Video verification is reported as disabled for every device, whatever the input.
		/// </summary>
		public override bool VideoVerificationEnabled(Device device)
		{
			return false;
		}

		/// <summary>
		/// The type checks run in order and the first match wins, so a subclass of a listed command
		/// maps like its base. Commands of any other type yield an empty sequence, never null.
		/// Multi-step commands return their IDs in the order listed.
		/// </summary>
		public override IEnumerable<string> GetCommandIds(IAcsCommand command)
		{
			if (command is AcsReaderResponseDenyAccess)
			{
				return new string[1]
				{
					CommandId.ReaderReplyAccessDenied
				};
			}
			if (command is AcsReaderResponseGrantAccess)
			{
				return new string[1]
				{
					CommandId.ReaderReplyAccessGranted
				};
			}
			if (command is AcsReaderGrantAccess)
			{
				return new string[1]
				{
					CommandId.ReaderGrantAccessNormal
				};
			}
			// The three door commands each expand to two IDs. Lock and unlock both begin with
			// DoorUnblock and differ in whether permanent open is disabled or enabled. Secure
			// disables permanent open and then sends DoorBlock.
			if (command is AcsLockDoorCommand)
			{
				return new string[2]
				{
					CommandId.DoorUnblock,
					CommandId.DisablePermanentOpen
				};
			}
			if (command is AcsUnlockDoorCommand)
			{
				return new string[2]
				{
					CommandId.DoorUnblock,
					CommandId.EnablePermanentOpen
				};
			}
			if (command is AcsSecureDoorCommand)
			{
				return new string[2]
				{
					CommandId.DisablePermanentOpen,
					CommandId.DoorBlock
				};
			}
			// Opening a relay maps to ClearDigitalOutput and closing it maps to SetDigitalOutput.
			if (command is AcsOpenRelayCommand)
			{
				return new string[1]
				{
					CommandId.ClearDigitalOutput
				};
			}
			if (command is AcsCloseRelayCommand)
			{
				return new string[1]
				{
					CommandId.SetDigitalOutput
				};
			}
			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// eventType.Categories must be non-null, because Enumerable.Contains throws on a null
		/// source. The checks run from specific to general and the first match wins. For example,
		/// categories {"EventCategories.AccessDenied",
		/// "EventCategories.AccessDenied.ScreeningRequired"} produce a screening-required event,
		/// not a plain denied event. A threat category produces a duress event. If no category
		/// matches, the method returns null.
		/// </summary>
		public override IAcsEvent CreateAcsEvent(AcsEvent evt, EventType eventType)
		{
			IEnumerable<string> categories = eventType.Categories;
			if (categories.Contains("EventCategories.AccessDenied.ScreeningRequired"))
			{
				return new AcsAccessDeniedScreeningRequiredEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), "");
			}
			if (categories.Contains("EventCategories.AccessGranted.DidNotEnter"))
			{
				return new AcsAccessGrantedDidNotEnterEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), "");
			}
			if (categories.Contains("EventCategories.Threat"))
			{
				return new AcsAccessDuressEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), "");
			}
			if (categories.Contains("EventCategories.Alarm.DoorOpenUnauthorized"))
			{
				return new AcsDoorOpenUnauthorizedEvent(evt.DeviceId, evt.CreationTime.UtcDateTime);
			}
			if (categories.Contains("EventCategories.Alarm.OpenTooLong"))
			{
				return new AcsDoorOpenTooLongEvent(evt.DeviceId, evt.CreationTime.UtcDateTime);
			}
			if (categories.Contains("EventCategories.AccessDenied"))
			{
				// A denied event carries two reasons: an enum taken from the event type's
				// categories and display text taken from the event itself.
				return new AcsAccessDeniedEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetAccessDeniedReason(eventType), GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), GetAccessDeniedReason(evt));
			}
			if (categories.Contains("EventCategories.AccessGranted"))
			{
				return new AcsAccessGrantedEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), GetAccessGrantedReason(evt));
			}
			if (categories.Contains("EventCategories.AccessRequest"))
			{
				// The request's expiry comes from GetAccessRequestExpirationTimeUtc, so a missing
				// expiration falls back to one minute after the moment of mapping.
				return new AcsAccessRequestedEvent(evt.DeviceId, evt.CreationTime.UtcDateTime, GetAccessRequestExpirationTimeUtc(evt), GetCredentialId(evt), GetFirstName(evt), GetLastName(evt), "");
			}
			return null;
		}

		/// <summary>
		/// Recognises only the manual mode; null categories and every other category give Unknown.
		/// </summary>
		private AcsDoorOperationMode GetDoorOperationMode(StateValueType stateValueType)
		{
			if (stateValueType.Categories == null)
			{
				return AcsDoorOperationMode.Unknown;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorModeManual"))
			{
				return AcsDoorOperationMode.Manual;
			}
			return AcsDoorOperationMode.Unknown;
		}

		/// <summary>
		/// Checks run in the order blocked → Locked, normal → Access, permanent open → Unlocked. If
		/// several categories are present, the first match wins; null categories give Unknown.
		/// </summary>
		private AcsDoorState GetDoorState(StateValueType stateValueType)
		{
			if (stateValueType.Categories == null)
			{
				return AcsDoorState.Unknown;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorModeBlocked"))
			{
				return AcsDoorState.Locked;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorModeNormal"))
			{
				return AcsDoorState.Access;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorModePermanentOpen"))
			{
				return AcsDoorState.Unlocked;
			}
			return AcsDoorState.Unknown;
		}

		/// <summary>
		/// Closed is checked before Open, so a value carrying both categories maps to Closed; null
		/// categories give Unknown.
		/// </summary>
		private AcsDoorContactState GetDoorContactState(StateValueType stateValueType)
		{
			if (stateValueType.Categories == null)
			{
				return AcsDoorContactState.Unknown;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorStateClosed"))
			{
				return AcsDoorContactState.Closed;
			}
			if (stateValueType.Categories.Contains("StateValueTypeCategories.DoorStateOpen"))
			{
				return AcsDoorContactState.Open;
			}
			return AcsDoorContactState.Unknown;
		}

		/// <summary>
		/// A present expiration is converted to UTC; for example, 12:00 +02:00 becomes 10:00. If
		/// the expiration is missing, the result is the current UTC time plus
		/// DefaultExpirationTime, not the creation time plus one minute. A call at 10:00:00 UTC
		/// therefore returns 10:01:00.
		/// </summary>
		public override DateTime GetAccessRequestExpirationTimeUtc(AcsEvent evt)
		{
			DateTimeOffset? expirationTime = evt.ExpirationTime;
			// This block only logs. Both times are written in the invariant culture, and a missing
			// expiration appears as "<null>".
			if (DefaultAcsMappingProvider.Logger.IsDebugEnabled)
			{
				ILog logger = DefaultAcsMappingProvider.Logger;
				string format = "Reader event | utc creation time '{0}' | ExpirationTime '{1}'";
				string creationTimeText = evt.CreationTime.UtcDateTime.ToString(CultureInfo.InvariantCulture);
				string expirationTimeText;
				if (!expirationTime.HasValue)
				{
					expirationTimeText = null;
				}
				else
				{
					DateTimeOffset valueOrDefault = expirationTime.GetValueOrDefault();
					expirationTimeText = valueOrDefault.UtcDateTime.ToString(CultureInfo.InvariantCulture);
				}
				if (expirationTimeText == null)
				{
					expirationTimeText = "<null>";
				}
				logger.DebugFormat(format, creationTimeText, expirationTimeText);
			}
			if (!expirationTime.HasValue)
			{
				return DateTime.UtcNow + DefaultExpirationTime;
			}
			DateTimeOffset expirationTimeValue = expirationTime.GetValueOrDefault();
			return expirationTimeValue.UtcDateTime;
		}

		/// <summary>
		/// This helper and the two name helpers map a null field to an empty string so that event
		/// constructors never get null text.
		/// </summary>
		public override string GetCredentialId(AcsEvent evt)
		{
			return evt.CredentialId ?? string.Empty;
		}

		public override string GetFirstName(AcsEvent evt)
		{
			return evt.CredentialHolderFirstName ?? string.Empty;
		}

		public override string GetLastName(AcsEvent evt)
		{
			return evt.CredentialHolderLastName ?? string.Empty;
		}

		/// <summary>
		/// Null categories give UnknownReason. Otherwise the checks run in the order shown and the
		/// first match wins, and a denied event with none of the listed subcategories also gives
		/// UnknownReason.
		/// </summary>
		public override AcsAccessDeniedReason GetAccessDeniedReason(EventType eventType)
		{
			if (eventType.Categories == null)
			{
				return AcsAccessDeniedReason.UnknownReason;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.Blacklisted"))
			{
				return AcsAccessDeniedReason.CardBlacklisted;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.UnknownCard"))
			{
				return AcsAccessDeniedReason.CardUnknown;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.InvalidTimeModel"))
			{
				return AcsAccessDeniedReason.TimeModelNotValid;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.NotAuthorized"))
			{
				return AcsAccessDeniedReason.NotAuthorized;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.AccessRequestDenied"))
			{
				return AcsAccessDeniedReason.AccessRequestDenied;
			}
			if (eventType.Categories.Contains("EventCategories.AccessDenied.AccessRequestTimeout"))
			{
				return AcsAccessDeniedReason.AccessRequestTimeout;
			}
			return AcsAccessDeniedReason.UnknownReason;
		}

		/// <summary>
		/// The denied text and the granted text both come from DisplayText, so both event kinds
		/// show the same field.
		/// </summary>
		public override string GetAccessDeniedReason(AcsEvent evt)
		{
			return evt.DisplayText ?? string.Empty;
		}

		public override string GetAccessGrantedReason(AcsEvent evt)
		{
			return evt.DisplayText ?? string.Empty;
		}
	}
}
