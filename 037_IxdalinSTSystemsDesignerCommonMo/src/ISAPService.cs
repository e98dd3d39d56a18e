namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The SAP service.
    /// </summary>
    /// <remarks>Provides access to project specific instances of <see cref="ISAPDataProvider"/>.</remarks>
    public interface ISAPService
    {
        /// <summary>
        /// Gets the SAP data provider corresponding with specified product.
        /// </summary>
        /// <param name="productInfo">The product information.</param>
        /// <returns>SAP data provider corresponding with specified product
        /// or <see langword="null"/> if no data provider is defined for specified product.</returns>
        ISAPDataProvider GetSAPDataProvider(ProductInfo productInfo);
    }
}
