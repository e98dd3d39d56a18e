using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Represents product status.
    /// </summary>
    public class ProductStatus
    {
        /// <summary>
        /// Creates new instance of <see cref="ProductStatus"/> class.
        /// </summary>
        /// <param name="productId">Product Id.</param>
        /// <param name="status">Status of product.</param>
        public ProductStatus(int productId, string status)
        {
            this.ProductId = productId;
            this.Status = status;
        }

        public int ProductId { set; get; }

        public string Status { set; get; }

        /// <summary>
        /// Equality uses only ProductId, so two statuses of the same product are equal even when
        /// Status differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            ProductStatus productStatus = obj as ProductStatus;
            if (productStatus != null)
            {
                return ProductId == productStatus.ProductId;
            }

            return false;
        }

        /// <summary>
        /// Hash depends on ProductId alone to stay consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return (-661295095 + this.ProductId.GetHashCode());
        }
    }
}
