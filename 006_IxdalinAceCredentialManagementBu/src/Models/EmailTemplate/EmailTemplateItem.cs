/*
 * The fullest template model, adding the body file data to all inherited template fields.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateItem : EmailTemplateFull
    {
        public FileData File { get; set; }
    }
}
