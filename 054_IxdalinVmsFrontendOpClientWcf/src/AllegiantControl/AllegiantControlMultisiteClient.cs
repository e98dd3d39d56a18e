/*
 * Sends Allegiant control calls to the right site in a multisite setup. Each public method takes
 * the server ID from an InstanceId or from camera data. It then looks up that site's
 * AllegiantControlClient in Clients through one of four helpers and passes on only the object ID.
 * When no client is registered for the server, nothing is sent: void and Task methods just return,
 * and bool methods yield false.
 */
using Ixdalin.Cctv.DeviceApi.DeviceData;
using Ixdalin.IoCServiceProvider;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;
using System;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    /// <summary>
    /// This class provides access to Allegiant control which wich are part of a multisite environment.
    /// Any call to an instance of this class requires the server id. These are the Id's returned by the central server.
    /// </summary>
    /// <seealso cref="T:Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl.IAllegiantControlServiceClient" />
    /// <seealso cref="T:Ixdalin.Vms.Core.IMatrixCommandExecutor" />
    /// <seealso cref="Ixdalin.Vms.Frontend.OpClient.Communication.MultisiteClientBase&lt;Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl.IAllegiantControlClient, Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl.AllegiantControlClient&gt;" />
    internal class AllegiantControlMultisiteClient : MultisiteClientBase<IAllegiantControlClient, AllegiantControlClient>, IAllegiantControlServiceClient, IMatrixCommandExecutor
    {
        public async Task AcquireTrunklineAsync(InstanceId allegiantCamera, Action<ReservationResult> subscriber)
        {
            ArgumentGuard.VerifyNullObject(allegiantCamera, nameof(allegiantCamera));

            // If the camera's server has no client, the subscriber is never invoked, so a caller
            // waiting for a reservation result gets no callback.
            await DoActionAsync(allegiantCamera.ServerId, async single => await single.AcquireTrunklineAsync(allegiantCamera.ObjectId, subscriber));
        }

        public async Task ReleaseTrunklineAsync(InstanceId allegiantCamera, Action<ReservationResult> subscriber)
        {
            ArgumentGuard.VerifyNullObject(allegiantCamera, nameof(allegiantCamera));
            ArgumentGuard.VerifyNullObject(allegiantCamera, nameof(allegiantCamera));

            await DoActionAsync(allegiantCamera.ServerId, async single => await single.ReleaseTrunklineAsync(allegiantCamera.ObjectId, subscriber));
        }

        /// <summary>
        /// Only the camera's ServerId chooses the site; the monitor's ServerId is not used and only
        /// its ObjectId is sent.
        /// </summary>
        public bool TrySetCameraToMonitor(InstanceId cameraId, InstanceId monitorId)
        {
            ArgumentGuard.VerifyNullObject(cameraId, nameof(cameraId));
            ArgumentGuard.VerifyNullObject(monitorId, nameof(monitorId));

            return this.DoAction(cameraId.ServerId, single => single.TrySetCameraToMonitor(cameraId.ObjectId, monitorId.ObjectId));
        }

        public async Task<bool> TrySetCameraToMonitorAsync(InstanceId cameraId, InstanceId monitorId)
        {
            ArgumentGuard.VerifyNullObject(cameraId, nameof(cameraId));
            ArgumentGuard.VerifyNullObject(monitorId, nameof(monitorId));

            return await this.DoActionAsync(cameraId.ServerId, async single => await single.TrySetCameraToMonitorAsync(cameraId.ObjectId, monitorId.ObjectId));
        }

        /// <summary>
        /// Only the camera is guarded; the command string is passed through unchecked.
        /// </summary>
        public void SendCommand(ICameraDeviceData camera, string command)
        {
            ArgumentGuard.VerifyNullObject(camera, nameof(camera));

            DoAction(camera.ServerId, c => c.SendCommand(command));
        }
        /// <summary>
        /// Awaits the action on the matching site's client, or completes at once when the server ID
        /// is unknown.
        /// </summary>
        private async Task DoActionAsync(Guid serverId, Func<AllegiantControlClient, Task> action)
        {
            ArgumentGuard.VerifyNullObject(action, nameof(action));

            if (this.Clients.TryGetValue(serverId, out AllegiantControlClient client))
            {
                await action(client);
            }
        }

        /// <summary>
        /// Like the helper above, but returns the function's awaited result.
        /// </summary>
        private async Task<TResult> DoActionAsync<TResult>(Guid serverId, Func<AllegiantControlClient, Task<TResult>> function)
        {
            ArgumentGuard.VerifyNullObject(function, nameof(function));

            if (this.Clients.TryGetValue(serverId, out AllegiantControlClient client))
            {
                return await function(client);
            }

            // Unknown server: default(TResult), which is false for the bool callers above.
            return default(TResult);
        }

        /// <summary>
        /// Synchronous twin of the async function helper, with the same lookup and the same default
        /// result on a miss.
        /// </summary>
        private TResult DoAction<TResult>(Guid serverId, Func<AllegiantControlClient, TResult> function)
        {
            ArgumentGuard.VerifyNullObject(function, nameof(function));

            if (this.Clients.TryGetValue(serverId, out AllegiantControlClient client))
            {
                return function(client);
            }

            return default(TResult);
        }
        /// <summary>
        /// Runs a void action on the matching client and does nothing when the server ID has no
        /// entry.
        /// </summary>
        private void DoAction(Guid serverId, Action<AllegiantControlClient> action)
        {
            ArgumentGuard.VerifyNullObject(action, nameof(action));

            if (this.Clients.TryGetValue(serverId, out AllegiantControlClient client))
            {
                action(client);
            }
        }
    }
}
