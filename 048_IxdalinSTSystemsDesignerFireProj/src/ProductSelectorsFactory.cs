/*
 * Builds the product selector named by a type string; only the language-based selector gets the
 * model helper and the filter.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class ProductSelectorsFactory : IProductSelectorsFactory
    {
        private readonly IModelHelper _helper;

        public ProductSelectorsFactory(IModelHelper helper)
        {
            _helper = helper;
        }

        public IProductSelector Create(string selectorType, IProductFilter filter)
        {
            switch (selectorType)
            {
                case "LanguageBased":
                    return new LanguageBasedProductSelector(_helper, filter);
                case "Default":
                    return new DefaultProductSelector();
                // Any unknown type string, including null, falls back to DefaultProductSelector,
                // the same as "Default".
                default:
                    return new DefaultProductSelector();
            }
        }
    }
}
