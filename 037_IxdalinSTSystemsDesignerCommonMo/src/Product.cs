/*
 * Entity with a price and a product type that defaults to Designer.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class Product : Entity
    {
        public decimal Price { get; set; }

        public ProductTypes Type { get; set; } = ProductTypes.Designer;
    }
}
