/*
 * A setting's value paired with an optional additional value.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationSystemByGroup
    {
        public string Value { get; set; }

        public string AdditionalValue { get; set; }
    }

}
