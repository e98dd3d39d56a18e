/*
 * Contract for reading notification items, saving one item by create-or-update, and sending
 * notifications.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface INotificationService
    {
        Task<ResultModel<List<NotificationItem>>> GetNotificationsAsync();

        Task<ResultModel> CreateOrUpdateNotificationsAsync(NotificationItem sourceItem);

        /// <summary>
        /// Returns a bare Task, so no ResultModel reaches the caller.
        /// </summary>
        Task SendNotifications();
    }
}
