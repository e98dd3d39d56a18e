/*
 * Adds an optional test receiver to the template model that has a subject.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateTestReceiver : EmailTemplateSimple
    {
        public string? TestReceiver { get; set; }
    }
}
