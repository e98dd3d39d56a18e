/*
 * Sends operator comments for alarms to one site's alarm service, but only once a connection-state
 * update has found the service new enough. SetServerConnectionState recomputes the
 * serviceVersionOk flag. Every publish path ends in the single-alarm overload, which checks that
 * flag and otherwise returns without sending anything.
 */
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// See <see cref="IAlarmCommentPublisher"/>.
    /// </summary>
    public class AlarmCommentPublisherClient : SingleSiteClient<IAlarmServiceAsync, IAlarmCommentPublisher>, IAlarmCommentPublisher
    {
        /// <summary>
        /// Starts false, so publishing does nothing until SetServerConnectionState has run with an
        /// enabled client and a passing property check.
        /// </summary>
        private bool serviceVersionOk;

        public AlarmCommentPublisherClient(ICentralServerProxyInfo parent, Vms.Shared.Communication.Client.IClient<IAlarmServiceAsync> client)
            : base(parent, client)
        {
        }

        public async Task PublishCommentAsync(IAlarmItem alarm, string comment)
        {
            if (this.serviceVersionOk)
            {
                // The outcome of the try-call is discarded, so a caller cannot tell whether the
                // comment reached the server.
                await Client.Session.TryCallOperationAsync(async proxy =>
                {
                    // Only the ObjectId part of the alarm's ID is sent, because this client
                    // already talks to a single site.
                    await proxy.ChangeAlarmCommentAsync(alarm.Id.ObjectId, comment);
                });
            }
        }

        public async Task PublishCommentAsync(IAlarmItem alarm, string comment, UserInfo userInfo)
        {
            // Only a null userInfo is accepted; any user info makes this throw instead of
            // publishing.
            if (userInfo != null)
            {
                throw new System.InvalidOperationException("PublishComment with userInfo is not supported");
            }

            await PublishCommentAsync(alarm, comment);
        }

        public async Task PublishCommentAsync(IEnumerable<IAlarmItem> alarms, string comment)
        {
            Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuard.VerifyNullObject(alarms, nameof(alarms));

            // Alarms are sent one after another, each awaited before the next starts.
            foreach (var alarm in alarms)
            {
                await this.PublishCommentAsync(alarm, comment);
            }
        }

        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            base.SetServerConnectionState(serverConnectionState);
            // The base call runs first, so the flag is computed after the base class has handled
            // the new state.
            this.serviceVersionOk = IsClientEnabled && IsPropertyAvailable<AlarmDescriptor>(nameof(AlarmDescriptor.WorkflowDocumentId), nameof(AlarmDescriptor.Alarm));
        }

        protected override bool IsClientEnabled { get; set; }
    }
}
