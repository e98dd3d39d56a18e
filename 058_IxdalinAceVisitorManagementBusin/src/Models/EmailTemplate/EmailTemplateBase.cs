/*
 * Base email template: subject, numeric template type ID and an optional body file ID.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateBase
    {
        public Guid? BodyFileID { get; set; }

        public int EmailTemplateTypeID { get; set; }

        public string Subject { get; set; }
    }
}
