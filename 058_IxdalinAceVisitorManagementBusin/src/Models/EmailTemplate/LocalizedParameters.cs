/*
 * Localized fallback texts for an undefined name, host name and date.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public class LocalizedParameters
    {
        public string UndefinedName { get; set; }

        public string UndefinedHostName { get; set; }

        public string UndefinedDateName { get; set; }
    }
}
