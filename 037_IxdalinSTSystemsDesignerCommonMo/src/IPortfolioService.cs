namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Tells whether a product is available (in the portfolio) for a node of the project.
    /// </summary>
    public interface IPortfolioService
    {
        bool IsAvailable(Node node, ProductInfo product);

        string GetAvailabilityStatus(ProductInfo product);
    }
}
