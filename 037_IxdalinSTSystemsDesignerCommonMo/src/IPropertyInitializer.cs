/*
 * Declares initialization of one property on a node, with a flag saying whether it runs during
 * loading.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyInitializer
    {
        void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context);
    }
}
