/*
 * Contract for listing products with details localised to a given language code.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.API
{
    public interface IProductService
    {
        IEnumerable<ProductInformation> GetProducts(string lang);
    }
}
