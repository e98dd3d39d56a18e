/*
 * Carries the editable system configuration entries and their localized texts for one page, plus a
 * preview-mode flag.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationPage
    {
        public List<ConfigurationSystemEdit> ConfigurationSystems { get; set; }
        public List<ConfigurationSystemTextEdit> ConfigurationSystemTexts { get; set; }
        public bool IsPreviewMode { get; set; }
    }
}
