namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class Language
    {
        //only key for localization
        public string Name { get; set; }
        // e.g. de-DE or en-US
        public string Value { get; set; }

        public LanguageTemplate Templates { get; set; }
    }
}
