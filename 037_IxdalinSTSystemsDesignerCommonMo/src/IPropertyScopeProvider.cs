/*
 * Declares the set of products that make up the scope of a property definition.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    public interface IPropertyScopeProvider
    {
        IEnumerable<ProductInfo> GetScope(PropertyDefinition definition);
    }
}
