namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Emails and TriggerTimes each hold a whole list in a single string column.
/// </summary>
public class Notification
{
    /// <summary>
    /// Unique Id
    /// </summary>
    public Guid NotificationID { get; set; }

    /// <summary>
    /// Is this enable notification
    /// </summary>
    public bool IsEnable { get; set; }

    /// <summary>
    /// List of Emails
    /// </summary>
    public string Emails { get; set; }

    /// <summary>
    /// List of trigger times
    /// </summary>
    public string TriggerTimes { get; set; }

    /// <summary>
    /// Last sucsess send
    /// </summary>
    public DateTimeOffset? LastSuccessfulSend { get; set; }
}
