/*
 * Forwards comment publishing to the per-server publisher in Clients that matches each alarm's
 * Id.ServerId. An alarm whose server has no entry is skipped without error. The list overload
 * handles its alarms one at a time.
 */
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    using Ixdalin.Infrastructure.ArgumentGuard;

    /// <summary>
    /// See <see cref="IAlarmCommentPublisher"/>.
    /// </summary>
    public class AlarmCommentPublisherMultisiteClient : MultisiteClientBase<IAlarmCommentPublisher, IAlarmCommentPublisher>, IAlarmCommentPublisher
    {
        public async Task PublishCommentAsync(IAlarmItem alarm, string comment)
        {
            ArgumentGuard.VerifyNullObject(alarm, nameof(alarm));

            // An unknown server ID just ends the call; nothing is thrown or reported.
            if (this.Clients.TryGetValue(alarm.Id.ServerId, out IAlarmCommentPublisher client))
            {
                await client.PublishCommentAsync(alarm, comment);
            }
        }

        public async Task PublishCommentAsync(IAlarmItem alarm, string comment, UserInfo userInfo)
        {
            ArgumentGuard.VerifyNullObject(alarm, nameof(alarm));

            if (this.Clients.TryGetValue(alarm.Id.ServerId, out IAlarmCommentPublisher client))
            {
                await client.PublishCommentAsync(alarm, comment, userInfo);
            }
        }

        public async Task PublishCommentAsync(IEnumerable<IAlarmItem> alarms, string comment)
        {
            ArgumentGuard.VerifyNullObject(alarms, nameof(alarms));

            // Each element goes through the single-alarm overload, so a null element is rejected
            // by its guard, and the remaining alarms are not processed.
            foreach (var alarm in alarms)
            {
                await this.PublishCommentAsync(alarm, comment);
            }
        }
    }
}
