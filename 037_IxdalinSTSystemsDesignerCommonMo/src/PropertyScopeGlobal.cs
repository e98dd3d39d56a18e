namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The scope of a global property: every product.
    /// </summary>
    public class PropertyScopeGlobal : IPropertyScopeProvider
    {
        private readonly IModelHelper _helper;

        public PropertyScopeGlobal(IModelHelper helper)
        {
            _helper = helper;
        }

        public IEnumerable<ProductInfo> GetScope(PropertyDefinition definition)
        {
            return _helper.AllProducts;
        }
    }
}
