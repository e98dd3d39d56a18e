using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using UserRoleEnum = Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums.UserRoleEnum;

namespace Ixdalin.Ace.VisitorManagement.Controllers
{
    /// <summary>
    /// Every action here requires the visitor management administrator role; the role check sits on
    /// the class, so a new action added below inherits it.
    /// </summary>
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/[controller]")]
    [IxdalinAuthorize(UserRoleEnum.Admin)]
    public class NotificationController : BaseController<NotificationController>
    {
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Passes the ACE service to the base controller, unlike the resources controller which
        /// passes null.
        /// </summary>
        public NotificationController(INotificationService notificationService, ILogger<NotificationController> logger, IAceService aceService, ClaimsPrincipal user)
            : base(logger, user, aceService)
        {
            _notificationService = notificationService;
        }

        /// <summary>
        /// Get all Notifications
        /// </summary>
        /// <response code="200">All Notifications</response>
        /// <response code="400">If the Input cannot be serialized</response>
        /// <response code="500">If there are server failures</response>
        [HttpGet("GetNotifications")]
        public async Task<ResultModel<List<NotificationItem>>> GetNotifications()
        {
            // The service's result model is returned as is, so failures surface in the result
            // rather than as an exception here.
            return await _notificationService.GetNotificationsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Save Notification
        /// </summary>
        /// <response code="200">Saved Notification</response>
        /// <response code="400">If the Input cannot be serialized</response>
        /// <response code="500">If there are server failures</response>
        [HttpPost("SaveNotification")]
        public async Task<ResultModel> SaveNotification(NotificationItem notification)
        {
            // One call both creates and updates, so the same endpoint serves new and existing
            // notifications.
            return await _notificationService.CreateOrUpdateNotificationsAsync(notification);
        }
    }
}
