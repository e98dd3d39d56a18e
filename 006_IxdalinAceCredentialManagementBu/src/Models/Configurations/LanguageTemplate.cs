/*
 * Holds date and time format templates for one language.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class LanguageTemplate
    {
        public string DateTemplate { get; set; }
        public string TimeTemplate { get; set; }
    }
}
