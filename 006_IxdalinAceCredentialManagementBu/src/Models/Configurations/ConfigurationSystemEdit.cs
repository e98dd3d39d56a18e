/*
 * One editable configuration entry named by Key, with a value, an additional value and an enabled
 * flag.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationSystemEdit
    {
        /// <summary>
        /// Model validation rejects an entry whose Key is null or empty.
        /// </summary>
        [Required]
        public string Key { get; set; }
        
        public string Value { get; set; }

        public string AdditionalValue { get; set; }

        public bool IsEnabled { get; set; }
    }
}
