/*
 * Adds optional carbon copy fields to a template that already has a subject and a test receiver.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateFull : EmailTemplateTestReceiver
    {
        public string? CarbonCopy { get; set; }

        public string? BindCarbonCopy { get; set; }
    }
}
