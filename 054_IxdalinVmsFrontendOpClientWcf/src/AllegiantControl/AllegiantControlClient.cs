using Ixdalin.IoCServiceProvider;
using Ixdalin.Net;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.ServerManagementInterfaces;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    /// <summary>
    /// This class abstracts away the underlying proxy object to provide easier usage.
    /// </summary>
    public class AllegiantControlClient : SingleSiteClient<IAllegiantControlServiceAsync, IAllegiantControlClient>, IAllegiantControlClient
    {
        /// <summary>
        /// One entry per Allegiant camera, shared by all subscribers that asked for its trunkline;
        /// guarded by reservationsLock.
        /// </summary>
        private readonly Dictionary<Guid, AllegiantControlReservation> reservations = new Dictionary<Guid, AllegiantControlReservation>();
        private readonly object reservationsLock = new object();

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AllegiantControlClient"/> class.
        /// </summary>
        /// <param name="server">The parent server, that contains this object.</param>
        /// <param name="communicationClient">The communication client.</param>
        public AllegiantControlClient(ICentralServerProxyInfo server, Vms.Shared.Communication.Client.IClient<IAllegiantControlServiceAsync> communicationClient)
            : base(server, communicationClient)
        {
        }
        #endregion
        
        /// <summary>
        /// Requests trunkline for routing exclusively between Allegiant camera and AMG.
        /// As a result of the request, <paramref name="subscriber"/> is invoked.
        /// </summary>
        /// <param name="allegiantCameraId">CameraId of Allegiant camera.</param>
        /// <param name="subscriber">
        /// The delegate that is invoked after the trunkline was acquired.        
        /// </param>
        public async Task AcquireTrunklineAsync(Guid allegiantCameraId, Action<ReservationResult> subscriber)
        {
            Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuard.VerifyNullObject(subscriber, nameof(subscriber));

            // Decided under the lock so only the first caller per camera sends a reservation
            // request; later callers just join the subscriber list.
            bool shouldRequestReservation = false;
            ReservationResult existingResult = null;
            lock (reservationsLock)
            {
                AllegiantControlReservation reservation;
                if (!reservations.TryGetValue(allegiantCameraId, out reservation))
                {
                    reservation = new AllegiantControlReservation();
                    reservations[allegiantCameraId] = reservation;
                    shouldRequestReservation = true;
                }
                else
                {
                    // Copied while locked so a result that already arrived can be replayed to the
                    // new subscriber outside the lock.
                    existingResult = reservation.Result;
                }

                // Added before the request is sent, so ProcessResultAsync finds this subscriber
                // even if the result comes back quickly.
                reservation.Subscribers.Add(subscriber);
            }

            if (shouldRequestReservation)
            {
                // Only the success flag of the returned tuple is used here; the reservation result
                // itself reaches subscribers through ProcessResultAsync.
                var requestTask = await Client.Session.TryCallOperationAsync(async service => await service.RequestTrunklineReservationAsync(allegiantCameraId), (Task)null);

                var requestSucceeded = requestTask.Item2;
                
                if (!requestSucceeded)
                {
                    // Runs under reservationsLock, like every other change to the dictionary.
                    lock (reservationsLock)
                    {
                        reservations.Remove(allegiantCameraId);
                    }
                    // A null result tells the subscriber the request could not be sent;
                    // subscribers that joined in the meantime are not told.
                    subscriber.Invoke(null);
                }
            }
            else
            {
                // A null result here means the first request is still pending; this subscriber
                // will be called when it completes.
                if (existingResult != null)
                {
                    subscriber.Invoke(existingResult);
                }
            }
        }

        /// <summary>
        /// Completion path for the request; a failed End call leaves result null, which
        /// ProcessResultAsync treats as a failed reservation.
        /// </summary>
        private async Task EndRequestReservationAsync(IAsyncResult asyncResult)
        {
            Client.Session.TryCallOperation(
                            service => service.EndRequestTrunklineReservation(asyncResult),
                            out var result);

            await ProcessResultAsync(result, asyncResult);
        }

        private async Task EndContinueReservationAsync(IAsyncResult asyncResult)
        {
            Client.Session.TryCallOperation(
                            service => service.EndContinueTrunklineReservation(asyncResult),
                            out var result);

            await ProcessResultAsync(result, asyncResult);
        }

        /// <summary>
        /// AsyncState must carry the camera Guid; the cast throws otherwise. Partial and complete
        /// results are kept and the reservation is continued; anything else, including null, drops
        /// the entry.
        /// </summary>
        private async Task ProcessResultAsync(ReservationResult result, IAsyncResult asyncResult)
        {
            var allegiantCamera = (Guid)asyncResult.AsyncState;

            List<Action<ReservationResult>> subscribers = null;
            lock (reservationsLock)
            {
                // The entry may already be gone after a release or a disconnect; then nobody is
                // notified and no continuation is sent.
                if (reservations.TryGetValue(allegiantCamera, out var reservation))
                {
                    if (result != null && (result.ResultType == ReservationResultType.PartialReservation || result.ResultType == ReservationResultType.CompleteReservation))
                    {
                        reservation.Result = result;
                    }
                    else
                    {
                        reservations.Remove(allegiantCamera);
                    }

                    // Copied so subscribers are invoked outside the lock and may call Acquire or
                    // Release without deadlocking or changing the list mid-iteration.
                    subscribers = new List<Action<ReservationResult>>(reservation.Subscribers);
                }
            }

            if (subscribers != null)
            {
                subscribers.ForEach(s => s.Invoke(result));

                if (result != null && (result.ResultType == ReservationResultType.PartialReservation || result.ResultType == ReservationResultType.CompleteReservation))
                {
                    // Each kept result triggers a continue call with its token, so the reservation
                    // stays alive as long as results keep coming back.
                    await Client.Session.TryCallOperationAsync(async service => await service.ContinueTrunklineReservationAsync(result.ReservationToken), (Task)null);
                }
            }
        }

        /// <summary>
        /// Removes the subscriber to Allegiant camera trunkline reservation result.
        /// </summary>
        /// <param name="allegiantCameraId">Allegiant camera ID.</param>
        /// <param name="subscriber">The subscriber to remove.</param>
        public async Task ReleaseTrunklineAsync(Guid allegiantCameraId, Action<ReservationResult> subscriber)
        {
            ReservationToken reservationToken = null;
            lock (reservationsLock)
            {
                if (reservations.TryGetValue(allegiantCameraId, out var reservation))
                {
                    reservation.Subscribers.Remove(subscriber);

                    // The server reservation is finished only when the last subscriber leaves; a
                    // pending request with no result yet has no token, so nothing is sent.
                    if (reservation.Subscribers.Count == 0)
                    {
                        reservations.Remove(allegiantCameraId);
                        reservationToken = reservation.Result?.ReservationToken;
                    }
                }
            }

            if (reservationToken != null)
            {
                await Client.Session.TryCallOperationAsync(async service => await service.FinishTrunklineReservationAsync(reservationToken), false);
            }
        }

        /// <summary>
        /// Sets camera in monitor.
        /// </summary>
        /// <param name="cameraId">Camera Id.</param>
        /// <param name="monitorId">Monitor Id.</param>
        public void SetCameraToMonitor(Guid cameraId, Guid monitorId)
        {
            Client.Session.CallOperation(service => service.SetCameraToMonitor(cameraId, monitorId));
        }

        /// <summary>
        /// Tries to sets camera in monitor.
        /// </summary>
        /// <param name="cameraId">Camera Id.</param>
        /// <param name="monitorId">Monitor Id.</param>
        /// <returns>True if operation was successful, otherwise false.</returns>
        public bool TrySetCameraToMonitor(Guid cameraId, Guid monitorId)
        {
            return Client.Session.TryCallOperation(service => service.SetCameraToMonitor(cameraId, monitorId));
        }

        /// <summary>
        /// Tries to sets camera in monitor.
        /// </summary>
        /// <param name="cameraId">Camera Id.</param>
        /// <param name="monitorId">Monitor Id.</param>
        public async Task<bool> TrySetCameraToMonitorAsync(Guid cameraId, Guid monitorId)
        {
            return await Client.Session.TryCallOperationAsync(async service => await service.SetCameraToMonitorAsync(cameraId, monitorId));
        }

        /// <summary>
        /// On losing the connection every pending and held reservation is dropped and all
        /// subscribers are told with a null result.
        /// </summary>
        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            base.SetServerConnectionState(serverConnectionState);

            if (!IsClientEnabled)
            {
                List<Action<ReservationResult>> subscribers;
                lock (reservationsLock)
                {
                    subscribers = reservations.Values.SelectMany(s => s.Subscribers).ToList();
                    reservations.Clear();
                }

                // Invoked outside the lock so callbacks can re-enter this client.
                subscribers.ForEach(s => s.Invoke(null));
            }
        }

        /// <summary>
        /// Sends allegiant command.
        /// </summary>
        /// <param name="command">Command.</param>
        public void SendCommand(string command)
        {
            Client.Session.CallOperation(service => service.SendCommand(command));
        }

        /// <summary>
        /// Sets the on-screen display.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="message">The message.</param>
        public void SetOsdMessage(Guid monitorId, string message)
        {
            Client.Session.CallOperation(service => service.SetOsdMessage(monitorId, message));
        }

        /// <summary>
        /// Loads the sequence.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="sequenceNumber">The sequence number.</param>
        public void LoadSequence(Guid monitorId, int sequenceNumber)
        {
            Client.Session.CallOperation(service => service.LoadSequence(monitorId, sequenceNumber));
        }

        /// <summary>
        /// Controls the sequence.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="command">The command.</param>
        public void ControlSequence(Guid monitorId, AllegiantSequenceControlCommand command)
        {
            Client.Session.CallOperation(service => service.ControlSequence(monitorId, command));
        }
    }
}
