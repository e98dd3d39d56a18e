/*
 * Builds the InfoModel once, in the constructor, from the data model and the taxonomy items. Each
 * product becomes a ProductInfo with typed attributes and a taxonomy looked up by product name.
 * Interface assignments grouped by FirstId give each product its interfaces; grouped by SecondId,
 * they give each interface the products on its opposite side. Mirror handling then copies the CTN
 * and taxonomy from the product named in the mirror attribute. The taxonomy provider's override
 * runs last, so it also applies to the copied taxonomies.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Foundation;

/// <summary>
/// Provides info model.
/// </summary>
public class InfoModelProvider : IInfoModelProvider
{
    /// <summary>
    /// Kept after construction only for the override step at the end of InitModel.
    /// </summary>
    private readonly ITaxonomyProvider _taxonomyProvider;

    public InfoModelProvider(IDataModelProvider modelProvider, ITaxonomyProvider taxonomyProvider)
    {
        this._taxonomyProvider = taxonomyProvider;
        this.Model = this.InitModel(modelProvider.Model, taxonomyProvider.Items);
    }

    public InfoModel Model { get; private set; }

    private InfoModel InitModel(DataModel model, IDictionary<string, TaxonomyItem> items)
    {
        var productAttributes = this.GetAttributes(AttributeAssignmentType.Product, model);
        var interfaceAttributes = this.GetAttributes(AttributeAssignmentType.Interface, model);

        // Attribute id to declared type; CreateAttributes uses it to decide how each value is
        // parsed.
        var attributes = model.Attributes.ToDictionary(s => s.Id, s => s.Type);
        var products = model.Products.Select(s => new ProductInfo(s, this.CreateAttributes(s.Id, productAttributes, attributes), this.GetTaxonomy(s, items))).ToDictionary(s => s.Id);
        // groups maps product id to its own assignments; assignmentByInterface maps interface id
        // to the assignments of all products on that interface.
        var groups = model.InterfaceAssignments.GroupBy(s => s.FirstId).ToDictionary(e => e.Key, r => r.Select(t => t));
        var assignmentByInterface = model.InterfaceAssignments.GroupBy(s => s.SecondId).ToDictionary(e => e.Key, r => r.Select(t => t));
        var interfaces = model.Interfaces.ToDictionary(s => s.Id);
        Dictionary<string, int> attributesDict;
        foreach (var product in products.Values)
        {
            if (groups.TryGetValue(product.Id, out var assignments))
            {
                // Interfaces are keyed by InterfaceInfo.Id, and ToDictionary throws if two of a
                // product's interfaces share that key.
                product.Interfaces = assignments.Select(s => new InterfaceInfo(s.SecondId, this.CreateAttributes(s.SecondId, interfaceAttributes, attributes), interfaces[s.SecondId], s.IsDownDirection, s.Multiplicity, this.GetProducts(s.SecondId, s.IsDownDirection, assignmentByInterface, products))).ToDictionary(s => s.Id);
                product.UpInterfaces = product.Interfaces.Values.Where(s => !s.IsDownDirection).ToList();
                // OrderBy(!IsTree) sorts false before true, so tree interfaces come first; the
                // sort is stable, so assignment order holds otherwise.
                product.DownInterfaces = product.Interfaces.Values.Where(s => s.IsDownDirection).OrderBy(s => !s.IsTree).ToList();
            }
            else
            {
                // Products without assignments get empty collections rather than null.
                product.Interfaces = new Dictionary<int, InterfaceInfo>();
                product.UpInterfaces = Enumerable.Empty<InterfaceInfo>();
                product.DownInterfaces = Enumerable.Empty<InterfaceInfo>();
            }
        }

        // Name-to-id map, used for the mirror lookups and stored in the resulting InfoModel.
        attributesDict = model.Attributes.ToDictionary(s => s.Name, s => s.Id);
        this.HandleMirrors(products.Values, attributesDict);
        this.HandleTaxonomyOverride(products.Values);
        return new InfoModel(products.Values, attributesDict);
    }

    private void HandleTaxonomyOverride(IEnumerable<ProductInfo> products)
    {
        products.ForEach(this._taxonomyProvider.TryOverrideTaxonomy);
    }

    private void HandleMirrors(IEnumerable<ProductInfo> values, Dictionary<string, int> attributesDict)
    {
        // The indexers here and on productsDict throw KeyNotFoundException if the attribute or the
        // mirrored product name is missing; duplicate product names make ToDictionary throw.
        var mirrorIndex = attributesDict["ProductMirrors"];
        var productsDict = values.ToDictionary(s => s.Model.Name);
        foreach (var info in productsDict.Values)
        {
            if (info.Attributes.TryGet(mirrorIndex, out string mirrorName))
            {
                var product = productsDict[mirrorName];
                // A mirror takes the original's name as Ctn; an unmirrored hardware module gets an
                // empty Ctn, and every other product gets its own name.
                info.Ctn = product.Model.Name;
                // A null taxonomy on the original leaves the mirror's taxonomy null.
                info.Taxonomy = product.Taxonomy?.Copy();
                this.HandleRedundantMirror(info, product, attributesDict);
            }
            else if (info.Model.Type == ProductTypes.HardwareModule)
            {
                info.Ctn = string.Empty;
            }
            else
            {
                info.Ctn = info.Model.Name;
            }
        }
    }

    private void HandleRedundantMirror(ProductInfo mirror, ProductInfo original, Dictionary<string, int> attributesDict)
    {
        var attribIndex = attributesDict["BOMSortingOrder"];
        // Example: the original has sort order 5 and the mirror has none, so the mirror gets 5; a
        // value the mirror already has is kept.
        if (original.Attributes.TryGet(attribIndex, out int sortOrder) && !mirror.Attributes.ContainsInt(attribIndex))
        {
            mirror.Attributes.AddInt(attribIndex, sortOrder);
        }
    }

    private TaxonomyItem GetTaxonomy(Product s, IDictionary<string, TaxonomyItem> items)
    {
        if (items.TryGetValue(s.Name, out TaxonomyItem item))
        {
            return item;
        }

        return null;
    }

    private List<ProductInfo> GetProducts(int secondId, bool isDownDirection, Dictionary<int, IEnumerable<InterfaceAssignment>> assignmentByInterface, Dictionary<int, ProductInfo> products)
    {
        // Only assignments whose direction is the opposite of the given one are kept, giving the
        // products on the other side of the interface. They are ordered by taxonomy priority, with
        // a missing taxonomy counted as 0: priorities 3, none and 1 order as none, 1, 3. The list
        // is built before mirrors and overrides change the taxonomies.
        return assignmentByInterface[secondId].Where(s => s.IsDownDirection != isDownDirection).Select(s => products[s.FirstId]).OrderBy(s => s.Taxonomy == null ? 0 : s.Taxonomy.Priority).ToList();
    }

    private AttributeInfo CreateAttributes(int id, Dictionary<int, IEnumerable<AttributeAssignment>> productAttributes, Dictionary<int, AttributeType> attributes)
    {
        if (!productAttributes.TryGetValue(id, out var assignments))
        {
            assignments = Enumerable.Empty<AttributeAssignment>();
        }

        var stringAttributes = assignments.Where(s => attributes[s.SecondId] == AttributeType.StringList).ToDictionary(s => s.SecondId, s => s.Value);
        // Assignments whose attribute type is none of the three listed types are dropped. An
        // attribute id missing from the type map throws, and so does a duplicate assignment.
        // Double values parse with the invariant culture, so "1.5" reads the same under any
        // locale; int.Parse uses the current culture.
        var intAttributes = assignments.Where(s => attributes[s.SecondId] == AttributeType.Integer).ToDictionary(s => s.SecondId, s => int.Parse(s.Value));
        var doubleAttributes = assignments.Where(s => attributes[s.SecondId] == AttributeType.Double).ToDictionary(s => s.SecondId, s => double.Parse(s.Value, System.Globalization.CultureInfo.InvariantCulture));
        return new AttributeInfo(stringAttributes, intAttributes, doubleAttributes);
    }

    private Dictionary<int, IEnumerable<AttributeAssignment>> GetAttributes(AttributeAssignmentType type, DataModel model)
    {
        return model.AttributeAssignments.Where(s => s.Type == type).GroupBy(s => s.FirstId).ToDictionary(s => s.Key, s => s.Select(e => e));
    }
}
