/*
 * Queries PIM items keyed by product Ctn. It can return all items or all properties of one
 * product. It can also return one property, optionally naming a fallback property, or a localized
 * property. Properties can be filtered by aspect or by language code.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public interface IProductInfoProvider
    {
        IEnumerable<PimItem> GetAllItems();

        IEnumerable<PimItem> GetProductProperties(string ctn);

        PimItem GetProductProperty(string ctn, string property, string fallbackProperty = null);

        PimItem GetProductLocalizedProperty(string ctn, string property, string lang);

        IEnumerable<PimItem> GetProductPropertiesWithAspect(string ctn, string aspect);

        IEnumerable<PimItem> GetProductPropertiesWithLanguage(string ctn, string languageCode);
    }
}
