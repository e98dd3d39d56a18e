/*
 * Adds carbon-copy text and a bound carbon-copy value to the test-receiver template.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateFull : EmailTemplateTestReceiver
    {
        public string CarbonCopy { get; set; }

        public string BindCarbonCopy { get; set; }
    }
}
