/*
 * Holds one notification's settings as plain properties: an optional ID, an enabled flag, email
 * text, trigger times and the last successful send.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification
{
    public class NotificationItem
    {
        public Guid? NotificationID { get; set; }
        public bool IsEnable { get; set; }
        public string Emails { get; set; }
        public DateTimeOffset[] TriggerTimes { get; set; }
        public DateTimeOffset? LastSuccessfulSend { get; set; }
    }
}
