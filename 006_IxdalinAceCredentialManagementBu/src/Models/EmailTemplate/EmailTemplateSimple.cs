/*
 * Adds a subject line to the base template fields.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateSimple : EmailTemplateBase
    {
        public string Subject { get; set; }
    }
}
