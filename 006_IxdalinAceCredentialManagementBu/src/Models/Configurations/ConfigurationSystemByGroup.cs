/*
 * A configuration value with an additional value. CurrentUserConfigurationSystem uses it as its
 * dictionary value type.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationSystemByGroup
    {
        public string Value { get; set; }

        public string AdditionalValue { get; set; }
    }
}
