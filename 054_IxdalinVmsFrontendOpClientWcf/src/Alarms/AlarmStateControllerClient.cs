/*
 * Changes alarm states through one server's alarm service and keeps bookkeeping for each change. A
 * change first claims the alarm's object id in a pending set. A second request for the same alarm
 * gets NotAllowed until the first finishes, and the claim is released in finally whether the call
 * succeeds or throws. A successful change to any state other than New or Pending records the alarm
 * as accepted, and ResetAlarmStates later sets each recorded alarm back to New. All of this is
 * skipped, returning Ok, unless SetServerConnectionState found the client enabled and the Alarm
 * descriptor exposing WorkflowDocumentId. The converter and small data types below it sit beside
 * the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    public class AlarmStateControllerClient : SingleSiteClient<IAlarmServiceAsync, IAlarmStateController>, IAlarmStateController
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(AlarmStateControllerClient));

        /// <summary>
        /// This is a list, not a set, so an alarm accepted twice appears twice, and Remove takes
        /// out one occurrence.
        /// </summary>
        private readonly List<InstanceId> acceptedAlarms = new List<InstanceId>();
        /// <summary>
        /// Holds the object ids of alarms whose state change is in flight. The key is ObjectId
        /// alone, without the server id.
        /// </summary>
        private readonly HashSet<Guid> pendingAlarms = new HashSet<Guid>();
        /// <summary>
        /// Guards both collections. Service calls always run outside this lock.
        /// </summary>
        private readonly object synchObject = new object();
        /// <summary>
        /// False until SetServerConnectionState first runs. It is written there and read without
        /// the lock.
        /// </summary>
        private bool serviceVersionOk;

        public AlarmStateControllerClient(ICentralServerProxyInfo parent, IClient<IAlarmServiceAsync> client)
            : base(parent, client)
        {
        }

        public async Task<ChangeStateResult> ChangeStateAsync(IAlarmItem alarmToChange, AlarmState requestedState)
        {
            ArgumentGuard.VerifyNullObject(alarmToChange, "alarmToChange");

            // Without a suitable service the change is treated as done. Ok is returned with no
            // call and no bookkeeping.
            if (!serviceVersionOk)
            {
                return ChangeStateResult.Ok;
            }

            var alarmId = alarmToChange.Id;
            ChangeStateResult changeStateResult;
            // If a change of the same alarm is already running, NotAllowed is returned and the
            // service is not called.
            if (!TryUpdatePendingAlarms(alarmId, out changeStateResult))
            {
                return changeStateResult;
            }

            try
            {
                await Client.Session.CallOperationAsync(proxy => proxy.ChangeAlarmStateAsync(alarmId.ObjectId, requestedState));
                // Bookkeeping runs only after the service accepted the change, so a failed call
                // leaves acceptedAlarms unchanged.
                UpdateAcceptedAlarms(alarmToChange, requestedState);

                return ChangeStateResult.Ok;
            }
            catch (FaultException<AuthorizationFault> ex)
            {
                // Both fault types are logged and rethrown unchanged; TryChangeStateAsync turns
                // them into results.
                LogFaultExceptionOnChangeState(alarmToChange, requestedState, ex);
                throw;
            }
            catch (FaultException<AlarmFault> ex)
            {
                LogFaultExceptionOnChangeState(alarmToChange, requestedState, ex);
                throw;
            }
            finally
            {
                // Runs on every path, including the rethrows, so a failed change does not block
                // later changes of the same alarm.
                CleanPendingAlarms(alarmId);
            }
        }

        /// <summary>
        /// Blocking counterpart of ChangeStateAsync, with the same claim, bookkeeping and release
        /// order.
        /// </summary>
        public ChangeStateResult ChangeState(IAlarmItem alarmToChange, AlarmState requestedState)
        {
            ArgumentGuard.VerifyNullObject(alarmToChange, "alarmToChange");

            if (!serviceVersionOk)
            {
                return ChangeStateResult.Ok;
            }

            var alarmId = alarmToChange.Id;
            ChangeStateResult changeStateResult;
            if (!TryUpdatePendingAlarms(alarmId, out changeStateResult))
            {
                return changeStateResult;
            }

            try
            {
                Client.Session.CallOperation(proxy => proxy.ChangeAlarmState(alarmId.ObjectId, requestedState));
                UpdateAcceptedAlarms(alarmToChange, requestedState);

                return ChangeStateResult.Ok;
            }
            catch (FaultException<AuthorizationFault> ex)
            {
                LogFaultExceptionOnChangeState(alarmToChange, requestedState, ex);
                throw;
            }
            catch (FaultException<AlarmFault> ex)
            {
                LogFaultExceptionOnChangeState(alarmToChange, requestedState, ex);
                throw;
            }
            finally
            {
                CleanPendingAlarms(alarmId);
            }
        }

        public async Task<ChangeStateResult> TryChangeStateAsync(IAlarmItem alarmToChange, AlarmState requestedState)
        {
            ArgumentGuard.VerifyNullObject(alarmToChange, "alarmToChange");

            if (!serviceVersionOk)
            {
                return ChangeStateResult.Ok;
            }

            try
            {
                // A claim refused inside ChangeStateAsync already returns NotAllowed without a
                // fault. Exceptions other than the two fault types propagate.
                return await ChangeStateAsync(alarmToChange, requestedState);
            }
            catch (FaultException<AuthorizationFault>)
            {
                return ChangeStateResult.NotAllowed;
            }
            catch (FaultException<AlarmFault> ex)
            {
                // For example, AlarmAlreadyAccepted becomes NotAllowed and CannotSetAlarmToNew
                // becomes StateAlreadySet. Any fault type not listed becomes NonExistingAlarm.
                switch (ex.Detail.FaultType)
                {
                    case AlarmFaultType.AlarmAlreadyAccepted:
                    case AlarmFaultType.StateChangeAlreadyPending:
                    case AlarmFaultType.MidaAssignedButNotActive:
                        return ChangeStateResult.NotAllowed;
                    case AlarmFaultType.CannotSetAlarmToNew:
                        return ChangeStateResult.StateAlreadySet;
                    case AlarmFaultType.AlarmTriggeringStateLasts:
                        return ChangeStateResult.AlarmTriggeringStateLasts;
                    default:
                        return ChangeStateResult.NonExistingAlarm;
                }
            }
        }

        public void ResetAlarmStates()
        {
            if (!serviceVersionOk)
            {
                return;
            }

            try
            {
                List<InstanceId> acceptedAlarmsCopy;
                // The list is copied and cleared under the lock, so changes made during the
                // unlocked service calls record into a fresh list.
                lock (synchObject)
                {
                    acceptedAlarmsCopy = acceptedAlarms.ToList();
                    acceptedAlarms.Clear();
                }

                foreach (InstanceId alarmId in acceptedAlarmsCopy)
                {
                    // Calls the service directly rather than ChangeState, so no pending claim is
                    // taken and the alarm is not recorded again.
                    Client.Session.CallOperation(proxy => proxy.ChangeAlarmState(alarmId.ObjectId, AlarmState.New));
                }
            }
            catch (FaultException<AlarmFault> ex)
            {
                // The first AlarmFault stops the loop. With three alarms and a fault on the
                // second, the third keeps its state and is no longer tracked, because the list was
                // already cleared.
                Logger.InfoFormat("Attempt to reset alarm states failed with \"{0}\" (message: {1}) - ignored, stopped resetting", ex.GetType().Name, ex.Message);
            }
        }

        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            base.SetServerConnectionState(serverConnectionState);
            // The base handles the new state first. The gate is then false if the client is
            // disabled or the descriptor lacks the property.
            serviceVersionOk = IsClientEnabled && IsPropertyAvailable<AlarmDescriptor>("WorkflowDocumentId", "Alarm");
        }

        public bool TryResetAlarmStates(Guid serverId, TimeSpan timeout)
        {
            // Always returns true. An AlarmFault is logged inside ResetAlarmStates and does not
            // reach this method.
            ResetAlarmStates();
            return true;
        }

        public bool IsPendingStateChange(IAlarmItem alarm)
        {
            ArgumentGuard.VerifyNullObject(alarm, "alarm");

            // True only while a change of this alarm is between its claim and its release.
            lock (synchObject)
            {
                return pendingAlarms.Contains(alarm.Id.ObjectId);
            }
        }

        protected override bool IsClientEnabled { get; set; }

        private bool TryUpdatePendingAlarms(InstanceId alarmId, out ChangeStateResult changeStateResult)
        {
            changeStateResult = ChangeStateResult.Ok;
            lock (synchObject)
            {
                // The check and the add happen under one lock, so two callers cannot both claim
                // the same id.
                if (pendingAlarms.Contains(alarmId.ObjectId))
                {
                    changeStateResult = ChangeStateResult.NotAllowed;
                    return false;
                }

                pendingAlarms.Add(alarmId.ObjectId);
            }

            return true;
        }

        private void UpdateAcceptedAlarms(IAlarmItem alarmToChange, AlarmState requestedState)
        {
            lock (synchObject)
            {
                // New and Pending count as not accepted and take the alarm off the reset list; any
                // other requested state adds it.
                if (requestedState == AlarmState.New || requestedState == AlarmState.Pending)
                {
                    acceptedAlarms.Remove(alarmToChange.Id);
                }
                else
                {
                    acceptedAlarms.Add(alarmToChange.Id);
                }
            }
        }

        private void CleanPendingAlarms(InstanceId alarmId)
        {
            lock (synchObject)
            {
                pendingAlarms.Remove(alarmId.ObjectId);
            }
        }

        /// <summary>
        /// Overload for permission faults; the log names the missing permissions.
        /// </summary>
        private static void LogFaultExceptionOnChangeState(IAlarmItem alarmToChange, AlarmState requestedState, FaultException<AuthorizationFault> exception)
        {
            Logger.ErrorFormat(
                "Attempt to change state of Alarm {0} from {1} to {2} failed because of lack of permissions (message: {3})",
                alarmToChange.Id,
                alarmToChange.State,
                requestedState,
                exception.Message);
        }

        /// <summary>
        /// Overload for alarm faults; the log includes the exception type name.
        /// </summary>
        private static void LogFaultExceptionOnChangeState(IAlarmItem alarmToChange, AlarmState requestedState, FaultException<AlarmFault> exception)
        {
            Logger.ErrorFormat(
                "Attempt to change state of Alarm {0} from {1} to {2} failed with \"{3}\" (message: {4})",
                alarmToChange.Id,
                alarmToChange.State,
                requestedState,
                exception.GetType().Name,
                exception.Message);
        }
    }

    internal static class AlarmStateRecordConverter
    {
        /// <summary>
        /// Builds an AlarmItem whose InstanceId joins the record's id with the given server id.
        /// </summary>
        public static IAlarmItem ConvertTo(
            this AlarmStateRecord alarmStateRecord, Guid serverId, IDescriptorAndCommentFetcher descriptorAndCommentFetcher, AdditionalDataEntry[] additionalData)
        {
            // A null device list becomes an empty array, so the item always receives an array.
            var triggeringEventAssociatedDevices = alarmStateRecord.TriggeringEventAssociatedDevices != null
                ? alarmStateRecord.TriggeringEventAssociatedDevices.Select(d => new DeviceDescriptor(d.DeviceId, d.DeviceName)).ToArray()
                : new DeviceDescriptor[0];

            // The flag after the event type is derived from TriggeringEventOldStateValue being
            // non-null.
            return new AlarmItem(new InstanceId(alarmStateRecord.Id, serverId),
                alarmStateRecord.AlarmDescriptorKey,
                alarmStateRecord.State,
                alarmStateRecord.TriggeringEventTimeUtc,
                alarmStateRecord.TriggeringEventType,
                alarmStateRecord.TriggeringEventOldStateValue != null,
                alarmStateRecord.TriggeringEventOldStateValue,
                descriptorAndCommentFetcher,
                alarmStateRecord.TriggeringEventUserName,
                alarmStateRecord.TriggeringEventDetailsText,
                additionalData,
                triggeringEventAssociatedDevices);
        }
    }

    public class UserInfo
    {
        public UserInfo(string userName, string userGroup)
        {
            UserName = userName;
            UserGroup = userGroup;
        }

        public string UserName { get; private set; }

        public string UserGroup { get; private set; }
    }

    public class CameraActionSetting
    {
        public CameraActionSetting(Guid cameraId, int predefinedPositionIndex, int auxCommandId, bool isRecordingTriggered, bool isRecordingProtected)
        {
            CameraId = cameraId;
            PredefinedPositionIndex = predefinedPositionIndex;
            AuxCommandId = auxCommandId;
            IsRecordingTriggered = isRecordingTriggered;
            IsRecordingProtected = isRecordingProtected;
        }

        public Guid CameraId { get; }

        public int PredefinedPositionIndex { get; }

        public int AuxCommandId { get; }

        public bool IsRecordingTriggered { get; }

        public bool IsRecordingProtected { get; }
    }

    public class CameraWithShowAction
    {
        public CameraWithShowAction(int index, Guid cameraId, AlarmCameoContentType contentType, VideoDeviceAlarmAction showAction, PanoramicCameraPosition panoramicCameraPosition)
        {
            CameoIndex = index;
            CameraId = cameraId;
            ContentType = contentType;
            ShowAction = showAction;
            PanoramicCameraPosition = panoramicCameraPosition;
        }

        public Guid CameraId { get; private set; }

        public VideoDeviceAlarmAction ShowAction { get; private set; }

        public PanoramicCameraPosition PanoramicCameraPosition { get; private set; }

        /// <summary>
        /// Unlike the other members, CameoIndex and ContentType stay publicly settable after
        /// construction.
        /// </summary>
        public int CameoIndex { get; set; }

        public AlarmCameoContentType ContentType { get; set; }
    }

    /// <summary>
    /// Pairs a descriptor key with its server. Equality needs both parts to match, so equal keys on
    /// different servers stay distinct, for example as dictionary keys.
    /// </summary>
    public struct DescriptorKeyWithServerId
    {
        public DescriptorKeyWithServerId(int key, Guid serverId)
            : this()
        {
            Key = key;
            ServerId = serverId;
        }

        public int Key { get; private set; }

        public Guid ServerId { get; private set; }

        public bool Equals(DescriptorKeyWithServerId other)
        {
            return Key == other.Key && ServerId.Equals(other.ServerId);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Null and values of any other type compare unequal.
            return obj is DescriptorKeyWithServerId && Equals((DescriptorKeyWithServerId)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by the prime 397 spreads Key before the XOR with the Guid hash.
                // unchecked lets a large Key, such as int.MaxValue, wrap instead of throwing in
                // checked builds.
                return (Key * 397) ^ ServerId.GetHashCode();
            }
        }

        public static bool operator ==(DescriptorKeyWithServerId left, DescriptorKeyWithServerId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DescriptorKeyWithServerId left, DescriptorKeyWithServerId right)
        {
            return !left.Equals(right);
        }
    }
}
