namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The scope of a scoped property: every scoped product (a product that opens a scope of its own).
    /// </summary>
    public class PropertyScopeScoped : IPropertyScopeProvider
    {
        private readonly IModelHelper _helper;

        public PropertyScopeScoped(IModelHelper helper)
        {
            _helper = helper;
        }

        public IEnumerable<ProductInfo> GetScope(PropertyDefinition definition)
        {
            return _helper.ScopedProducts;
        }
    }
}
