/*
 * An editable text setting with a required Key, holding one text per language key in a dictionary
 * that starts empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationSystemTextEdit
    {
        [Required]
        public string Key { get; set; }

        public bool IsEnabled { get; set; }

        public Dictionary<string, string> ValueByLanguage { get; set; } = new Dictionary<string, string>();
    }
}
