/*
 * A configuration text named by a key, with one value for each language and an enabled flag.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationSystemTextEdit
    {
        /// <summary>
        /// Required makes validation fail when Key is null or empty.
        /// </summary>
        [Required]
        public string Key { get; set; }

        /// <summary>
        /// Initialized empty so callers can add entries without a null check.
        /// </summary>
        public Dictionary<string, string> ValueByLanguage { get; set; } = new Dictionary<string, string>();

        public bool IsEnabled { get; set; }
    }
}
