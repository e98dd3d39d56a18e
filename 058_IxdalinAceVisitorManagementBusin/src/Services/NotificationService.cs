/*
 * Reads the notification settings from the database, decides which enabled ones are due, sends
 * each one by type, and records when each send succeeded. SendNotifications drives the flow: it
 * loads every record through GetNotificationsAsync, checks its trigger times against the last
 * successful send, and dispatches through SendNotificationByType to SendPendingCards.
 * SendPendingCards builds an HTML table of overdue visits and hands it to the email template
 * service. Only a successful send writes the captured start time back to the record.
 * CreateOrUpdateNotificationsAsync edits existing records through the same injected database
 * context.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public class NotificationService : BaseService<NotificationService>, INotificationService
    {
        /// <summary>
        /// This fixed culture is used both for the date-time template and for the email sent by
        /// SendPendingCards.
        /// </summary>
        private readonly CultureInfo _defaultCultureInfo = new CultureInfo("de-de");

        private IEmailTemplateService _emailTemplateService;
        private readonly IConfigurationService _configurationService;
        private readonly IVisitService _visitService;

        public NotificationService(
            ILogger<NotificationService> logger,
            VMContext dbContext,
            IVisitService visitService,
            IEmailTemplateService emailTemplateService,
            IConfigurationService configurationService)
            : base(logger, dbContext)
        {
            _emailTemplateService = emailTemplateService;
            _configurationService = configurationService;
            _visitService = visitService;
        }

        public async Task<ResultModel<List<NotificationItem>>> GetNotificationsAsync()
        {
            try
            {
                // Every notification row is projected through ToNotificationItem. Any exception is
                // logged and returned as a GeneralException failure with its message.
                return ResultModel<List<NotificationItem>>.SuccessModelResult(await dbContext.Notifications.ToNotificationItem().ToListAsync(), ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<NotificationItem>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public async Task<ResultModel> CreateOrUpdateNotificationsAsync(NotificationItem sourceItem)
        {
            try
            {
                // A null item changes nothing and still returns success.
                if (sourceItem != null)
                {
                    var item = await dbContext.Notifications.FirstOrDefaultAsync(s => s.NotificationID == sourceItem.NotificationID);
                    // Only an existing record is edited. An unknown ID returns not-found, and no
                    // row is added.
                    if (item == null)
                    {
                        return ResultModel.FailureResultIsNotFound(ErrorCode.ItemNotFound);
                    }

                    item.Emails = sourceItem.Emails;
                    item.IsEnable = sourceItem.IsEnable;
                    // Null trigger times are stored as null.
                    item.TriggerTimes = sourceItem.TriggerTimes?.TransformToTriggerTime();

                    await dbContext.SaveChangesAsync();
                }

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public async Task SendNotifications()
        {
            // The time is captured once, so every trigger comparison and the stored send time use
            // the same instant.
            var now = DateTimeOffset.Now;

            var notifications = await GetNotificationsAsync();
            if (notifications.ResultCode == ResultCode.Success)
            {
                // Disabled notifications and those without recipients are skipped.
                foreach (var noth in notifications.Model.Where(r => r.IsEnable && !string.IsNullOrEmpty(r.Emails)))
                {
                    var sendNotificationByTimeSpan = false;
                    // A notification that has never been sent is sent at once, whatever its
                    // trigger times are.
                    if (!noth.LastSuccessfulSend.HasValue)
                    {
                        sendNotificationByTimeSpan = true;
                    }
                    else if (noth.TriggerTimes != null)
                    {
                        foreach (var triggerTime in noth.TriggerTimes)
                        {
                            // Each trigger time is placed on today's date with the current offset.
                            var targetTriggerTime = new DateTimeOffset(now.Year, now.Month, now.Day,
                                triggerTime.Hour, triggerTime.Minute, 0, now.Offset);

                            var diffLastSendAndLastTriggerTime = targetTriggerTime - noth.LastSuccessfulSend!;
                            // Example: last send was yesterday at 09:00, the trigger is 08:00 and
                            // now is 10:00. The target is today at 08:00 and the difference is 23
                            // hours, which is 0.96 days and not more than 1. However, now is past
                            // the target and the difference is positive, so the notification is
                            // sent. At 07:00 it would not be sent yet. A last send two days ago
                            // gives more than 1 day, so it is sent even before the trigger. A send
                            // already made after today's target gives a negative difference, so it
                            // is not sent again. One matching trigger is enough.
                            if (diffLastSendAndLastTriggerTime?.TotalDays > 1 ||
                                (now > targetTriggerTime && diffLastSendAndLastTriggerTime?.TotalDays > 0))
                            {
                                sendNotificationByTimeSpan = true;
                            }
                        }
                    }

                    if (sendNotificationByTimeSpan)
                    {
                        // An unknown type yields null, which is not success, so no send time is
                        // stored.
                        var resultCode = await SendNotificationByType(noth);
                        if (resultCode == ResultCode.Success)
                        {
                            // The row is re-read from the context to set the time. First throws if
                            // the row no longer exists.
                            var notificationFromDb = dbContext.Notifications.Where(t => t.NotificationID == noth.NotificationID).First();
                            notificationFromDb.LastSuccessfulSend = now;

                            await dbContext.SaveChangesAsync();
                        }
                    }
                }
            }
        }

        private async Task<ResultCode?> SendNotificationByType(NotificationItem item)
        {
            // Only the pending-cards type is recognised, matched by NotificationID against the
            // configured value.
            if (ConfigurationHelper.NotificationTypes_PendingCards == item.NotificationID)
            {
                var result = await SendPendingCards(item);
                return result.ResultCode;
            }

            Logger.LogError("Unknown notification type");
            return null;
        }

        /// <summary>
        /// A failed query or send returns failure. An empty overdue list sends nothing, yet the
        /// caller still stores the send time.
        /// </summary>
        private async Task<ResultModel> SendPendingCards(NotificationItem item)
        {
            var visits = await _visitService.GetCardOverdueAsync();
            if (visits.ResultCode != ResultCode.Success)
            {
                Logger.LogError("Notification 'PendingCards' was not sent. Overdue cards could not be loaded.");
                return ResultModel.FailureResult(ErrorCode.GeneralException, "Overdue cards could not be loaded.");
            }
            // The email is sent only when at least one overdue visit exists.
            if (visits.ResultCode == ResultCode.Success && visits.Model.Any())
            {
                var dateTimeTemplate = await _configurationService.GetDateTimeTemplate(UserRoleEnum.Admin, null, _defaultCultureInfo);
                // The raw Emails string is passed as the recipients, and the HTML table goes in
                // ListOfVisit.
                var result = await _emailTemplateService.SendEmailByTemplateOption(item.Emails, _defaultCultureInfo, new EmailUserTemplate
                {
                    ListOfVisit = CreateOverdueCardHtmlTable(visits.Model),
                    EmailTemplateType = EmailTemplateTypeEnum.NotificationAboutPendingCards,
                    LocalizedParameters = new LocalizedParameters()
                }, dateTimeTemplate);

                if (result.ResultCode != ResultCode.Success)
                {
                    // All template errors are joined with ";" both in the log and in the returned
                    // failure.
                    Logger.LogError("Notification 'PendingCards' was not sent. Error: {Errors}", string.Join(";", result.Errors));
                    return ResultModel.FailureResult(ErrorCode.GeneralException, string.Join(";", result.Errors));
                }
            }

            return ResultModel.SuccessResult();
        }

        private string CreateOverdueCardHtmlTable(List<VisitShort> visits)
        {
            // These indents only shape the HTML source. They do not change how it renders.
            var whiteSpacetr = "  ";
            var whiteSpacetd = "    ";

            string htmlTable = $"<table border=\"1\" style=\"border-collapse: collapse; width:90%;\">\n";

            foreach (var visit in visits)
            {
                // Names and card numbers are HTML-encoded. A visit without cards gets a single
                // cell. Example: cards A1 and B2 give the cell "A1, B2".
                htmlTable += whiteSpacetr + "<tr>\n" +
                    whiteSpacetd + $"<td>{WebUtility.HtmlEncode(visit.FirstName)} {WebUtility.HtmlEncode(visit.LastName)}</td>\n" +
                    (!visit.Cards.Any() ? string.Empty : whiteSpacetd + "<td>" + WebUtility.HtmlEncode(string.Join(", ", visit.Cards?.Select(s => s.CardNumber))) + "</td>\n") + whiteSpacetr + "</tr>\n";
            }
            // An empty list would yield a table with no rows.
            return htmlTable + "</table>";
        }
    }
}
