/*
 * Describes a notification: an optional ID, an enable flag, email text, trigger times and when it
 * last sent successfully.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;

public class NotificationItem
{
    public Guid? NotificationID { get; set; }

    public bool IsEnable { get; set; }

    public string Emails { get; set; }

    public DateTimeOffset[] TriggerTimes { get; set; }

    public DateTimeOffset? LastSuccessfulSend { get; set; }
}
