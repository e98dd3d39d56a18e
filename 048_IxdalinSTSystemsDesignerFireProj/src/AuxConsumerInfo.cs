/*
 * Immutable pair of product id and assigned quantity with value equality on both fields; the hash
 * XORs them, so equal pairs hash alike, e.g. 5 and 3 give 6.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class AuxConsumerInfo
{
    public AuxConsumerInfo(int productId, int assignedQuantity)
    {
        ProductId = productId;
        AssignedQuantity = assignedQuantity;
    }

    public int ProductId { get; }

    public int AssignedQuantity { get; }

    public override bool Equals(object? obj)
    {
        return obj is AuxConsumerInfo info &&
               ProductId == info.ProductId &&
               AssignedQuantity == info.AssignedQuantity;
    }

    public override int GetHashCode()
    {
        return ProductId ^ AssignedQuantity;
    }
}
