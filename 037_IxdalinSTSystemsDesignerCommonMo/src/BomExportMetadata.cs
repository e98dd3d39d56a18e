/*
 * Describes a BOM export: its export types, a template id and optional target placeholders.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class BomExportMetadata
    {
        public BomExportType[] Types { get; set; }

        public string TemplateId { get; set; }

        public string[]? TargetPlaceholders { get; set; }
    }
}
