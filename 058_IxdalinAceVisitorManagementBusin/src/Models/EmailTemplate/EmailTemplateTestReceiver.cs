/*
 * Adds a test recipient and an iCalendar attachment flag to the base template.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;

public class EmailTemplateTestReceiver : EmailTemplateBase
{
    public string TestReceiver { get; set; }

    public bool IsAttachedICalendarFile { get; set; }
}
