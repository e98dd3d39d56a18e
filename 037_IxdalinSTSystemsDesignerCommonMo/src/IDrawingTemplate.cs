/*
 * Read-only name, display name and template attribute of a drawing template.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDrawingTemplate
    {
        string Name { get; }

        string DisplayName { get; }
        
        string TemplateAttributeName { get; }
    }
}
