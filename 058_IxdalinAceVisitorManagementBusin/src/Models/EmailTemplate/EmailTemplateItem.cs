/*
 * The deepest email template model, adding a FileData on top of EmailTemplateFull.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateItem : EmailTemplateFull
    {
        public FileData File { get; set; }
    }
}
