/*
 * Bundles editable system settings and their per-language texts with a preview-mode flag for one
 * page.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations
{
    public class ConfigurationPage
    {
        public List<ConfigurationSystemEdit> ConfigurationSystems { get; set; }

        public List<ConfigurationSystemTextEdit> ConfigurationSystemTexts { get; set; }

        public bool IsPreviewMode { get; set; }
    }
}
