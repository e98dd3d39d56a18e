/*
 * Turns a piece count into a bill-of-materials display string, using the product's
 * "PiecesInPackage" attribute. That attribute is cached per product id, and a missing attribute
 * counts as 1. When any grouping is selected the string shows count/pieces; otherwise it shows the
 * package count rounded up.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class PiecesBomQuantityProvider : IBomQuantityProvider
{
    private const string PiecesInPackageAttributeNamed = "PiecesInPackage";

    private readonly int _piecesInPackageAttributeId;
    private readonly Dictionary<int, int> _cache = new();

    public PiecesBomQuantityProvider(IModelHelper modelHelper)
    {
        ArgumentChecker.ThrowIfNullFast(modelHelper);
        _piecesInPackageAttributeId = modelHelper.GetAttributeId(PiecesInPackageAttributeNamed);
    }

    public string GetDisplayValue(Node node, int count)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var piecesInUnit = GetPiecesInPackage(node.ProductInfo);
        if (node.RuntimeContext.BomService.Groupings.Any(g => g.IsSelected))
        {
            return $"{count}/{piecesInUnit}";
        }

        // Ceiling division: 10 pieces at 4 per package gives 2 + 1 = 3 units.
        int units = count / piecesInUnit + (count % piecesInUnit != 0 ? 1 : 0);
        return units.ToString();
    }

    private int GetPiecesInPackage(ProductInfo productInfo)
    {
        // Cached entries are never refreshed, so the first value read for a product id is kept.
        if (_cache.ContainsKey(productInfo.Id))
        {
            return _cache[productInfo.Id];
        }

        if (!productInfo.Attributes.TryGet(_piecesInPackageAttributeId, out int piecesInPackage))
        {
            piecesInPackage = 1;
        }

        _cache.Add(productInfo.Id, piecesInPackage);
        return piecesInPackage;
    }
}
