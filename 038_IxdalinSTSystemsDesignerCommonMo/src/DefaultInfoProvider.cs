using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Provider class for getting <see cref="INodeInfoItem"/> instances corresponding to a node.
    /// </summary>
    public class DefaultInfoProvider : IInfoProvider
    {
        private const string StandardTaxonomyValue = "Standard";
        private readonly int _scopeBehaviorAttributeId;
        private readonly int _productInfoCategoryPrefixId;
        private readonly ITaxonomyPropertyService _taxonomyService;
        private readonly ILanguageService _languageService;
        private readonly IProductInfoProvider _productInfoProvider;
        private readonly IAvailabilityStatusProvider _availabilityStatusProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultInfoProvider" /> class.
        /// </summary>
        /// <param name="taxonomyService">The taxonomy service</param>
        /// <param name="helper">The model helper.</param>
        /// <param name="languageService">The LanguageService.</param>
        /// <param name="productInfoProvider">The ProductInfoProvider.</param>
        /// <param name="availabilityStatusProvider">The AvailabilityStatusProvider.</param>
        public DefaultInfoProvider(ITaxonomyPropertyService taxonomyService, IModelHelper helper, ILanguageService languageService, IProductInfoProvider productInfoProvider, IAvailabilityStatusProvider availabilityStatusProvider)
        {
            ArgumentChecker.ThrowIfNullFast(helper);
            this._languageService = languageService;
            this._taxonomyService = taxonomyService;
            // Attribute ids are resolved once here; the filters below compare against these ids
            // for every child node on every call.
            this._scopeBehaviorAttributeId = helper.GetAttributeId("ScopeBehavior");
            this._productInfoCategoryPrefixId = helper.GetAttributeId("ProductInfoCategoryPrefix");
            this._productInfoProvider = productInfoProvider;
            this._availabilityStatusProvider = availabilityStatusProvider;
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>An INodeInfoItem containing the icon.</returns>
        public NodeIconItem GetIcon(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // The icon comes from the cache when present; otherwise the item gets a deferred async
            // loader, so building the item never blocks.
            var service = node.RuntimeContext.NodeIconService;

            var data = service.GetCachedIconDataForNode(node);
            if (data is not null)
            {
                return new NodeIconItem(data);
            }
            
            // if we don't have an icon already, we will query the service for one.
            return new NodeIconItem(() => service.GetIconDataForNodeAsync(node));
        }

        /// <summary>
        /// Gets the photo.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>An INodeInfoItem containing the photo.</returns>
        public NodePhotoItem GetImage(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var service = node.RuntimeContext.NodePhotoService;

            var data = service.GetCachedPhotoDataForNode(node);
            // A cached photo with zero bytes counts as missing, but it is still handed to the item
            // alongside the loader so something can be shown until the load finishes.
            if (data != null && data.Item2.Length > 0)
            {
                return new NodePhotoItem(data);
            }

            // if we don't have a Photo that's not Empty, already, we will query the service for one.
            return new NodePhotoItem(data, () => service.GetPhotoDataForNodeAsync(node));
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>An INodeInfoItem containing the title.</returns>
        public NodeTitleItem GetTitle(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var scopedChildren = node.RuntimeContext.Helper.GetInScopeChildren(node);
            // The names are crossed over: "accessories" holds the secondary products and
            // "secondaryProducts" holds the accessories. The Ctns string still lists node,
            // secondary products, then accessories.
            var accessories = this.GetSecondaryProducts(scopedChildren);
            var secondaryProducts = this.GetAccessories(scopedChildren);
            var allCtnsOfNode = new List<string> { node.ProductInfo.Ctn};
            allCtnsOfNode.AddRange(accessories.Select(p => p.ProductInfo.Ctn));
            allCtnsOfNode.AddRange(secondaryProducts.Select(a => a.ProductInfo.Ctn));
            // Blank CTNs are dropped so the joined list has no empty entries or doubled
            // separators.
            allCtnsOfNode = allCtnsOfNode.Where(ctn => !string.IsNullOrWhiteSpace(ctn)).ToList();

            // This stays lazy, so the property bag is read each time the caller enumerates
            // SecondaryProducts.
            var secondaryProductNames = accessories.Select(p => p.PropertyBag.GetProperty("BOMProductName") as string);
            var accessoryNames = string.Join("; ", secondaryProducts.Select(a => a.PropertyBag.GetProperty("BOMProductName")));

            return new NodeTitleItem
            {
                Title = node.ProductInfo.Taxonomy == null ? string.Empty : node.ProductInfo.Taxonomy.Aspects.First().ValueDisplays[this._languageService.SystemLanguage.Key],
                Description = this.GetProductDescription(node),
                Ctns = string.Join(", ", allCtnsOfNode),
                SecondaryProducts = secondaryProductNames,
                Accessories = accessoryNames
            };
        }

        /// <summary>
        /// Gets the links of a document for the node, its secondary products and its accessories.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="documentIdentifier">The PIM property identifying the document.</param>
        /// <returns>The distinct document links separated by semicolons.</returns>
        public string GetDocumentLink(Node node, string documentIdentifier)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var scopedChildren = node.RuntimeContext.Helper.GetInScopeChildren(node);
            var secondaryProducts = this.GetSecondaryProducts(scopedChildren);
            var accessories = this.GetAccessories(scopedChildren);
            // Order is node, secondary products, then accessories. Distinct keeps the first
            // occurrence, so a document shared with the main product is listed once, at its
            // position.
            var ctns = new List<string>();
            ctns.Add(node.ProductInfo.Ctn);
            ctns.AddRange(secondaryProducts.Select(p => p.ProductInfo.Ctn));
            ctns.AddRange(accessories.Select(a => a.ProductInfo.Ctn));

            return string.Join(
                ";",
                ctns.Select(ctn =>
                    {
                        var properties = this._productInfoProvider.GetProductPropertiesWithLanguage(ctn, this._languageService.SystemLanguage.Key);
                        if (properties == null)
                        {
                            // A CTN with no properties yields null, which the whitespace filter
                            // then drops.
                            return null;
                        }

                        return properties.FirstOrDefault(p => p.Property.Equals(documentIdentifier, StringComparison.Ordinal))?.Value;
                    })
                    .Where(str => !string.IsNullOrWhiteSpace(str))
                    .Distinct());
        }

        /// <summary>
        /// Gets nodes documents in order to show their names and links in the UI.
        /// </summary>
        /// <param name="node">Node the information is to be extracted from.</param>
        /// <returns>Returns list of documents with their names in a model and link to them.</returns>
        public NodeDocumentsList GetNodeDocuments(Node node)
        {
            // Each document kind is looked up with a separate pass over the node and its in-scope
            // children.
            var nodeDocumentsList = new List<NodeDocumentItem>();
            var linkToAllDocuments = new StringBuilder();

            this.AddDocumentToNode(nodeDocumentsList, node, "DataSheetUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "InstallationManualUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "InstallationNoteUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "QuickInstallationGuideUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "OperationManualUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "QuickUserGuideUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "BrochureUrl", linkToAllDocuments);
            this.AddDocumentToNode(nodeDocumentsList, node, "BimFileUrl", linkToAllDocuments);

            // The combined entry is added only when at least two kinds exist, since a single one
            // would repeat itself. Each link ends with ';', so the combined string has a trailing
            // separator.
            if (nodeDocumentsList.Count > 1)
            {
                nodeDocumentsList.Add(new NodeDocumentItem { DocumentName = "AllDocuments", DocumentLink = linkToAllDocuments.ToString() });
            }

            return new NodeDocumentsList(new ObservableCollection<NodeDocumentItem>(nodeDocumentsList));
        }

        /// <summary>
        /// Adds the document to node.
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <param name="node">The node.</param>
        /// <param name="pimDefinition">The PIM definition.</param>
        /// <param name="linkToAllDocuments">The link to all documents.</param>
        public void AddDocumentToNode(List<NodeDocumentItem> documents, Node node, string pimDefinition, StringBuilder linkToAllDocuments)
        {
            var link = this.GetDocumentLink(node, pimDefinition);
            if (!string.IsNullOrWhiteSpace(link))
            {
                documents.Add(new NodeDocumentItem
                {
                    DocumentName = pimDefinition,
                    DocumentLink = link,
                });

                linkToAllDocuments.Append(link + ";");
            }
        }

        /// <summary>
        /// Gets Catalog availability node status.
        /// </summary>
        /// <param name="node">Node the Catalog availability status is to be extracted from.</param>
        /// <returns>Catalog availability status.</returns>
        public string GetAvailabilityStatus(Node node) => _availabilityStatusProvider.GetAvailabilityStatus(node);

        private IEnumerable<Node> GetSecondaryProducts(IEnumerable<Node> scopedChildren)
        {
            // A child counts as a secondary product if an up interface's behavior type is named
            // "SecondaryProductInterfaceBehavior". It also counts if its ScopeBehavior attribute
            // says "SecondaryProduct" and no down kit interface on it has connected nodes.
            return scopedChildren.Where(c => c.ProductInfo.UpInterfaces.Any(i => i.Behavior.GetType().Name == "SecondaryProductInterfaceBehavior") || (c.ProductInfo.Interfaces.Values.Any(i => i.Attributes.ContainsString(_scopeBehaviorAttributeId) && i.Attributes[_scopeBehaviorAttributeId] == "SecondaryProduct") && !c.Connections.Values.Any(connection => connection.InterfaceInfo.IsDownDirection && connection.InterfaceInfo.Behavior is KitInterfaceBehavior && connection.Nodes.Count > 0)));
        }

        private IEnumerable<Node> GetAccessories(IEnumerable<Node> scopedChildren)
        {
            // Same rule as for secondary products, using "AccessoryInterfaceBehavior" and the
            // "Accessory" scope value.
            return scopedChildren.Where(c => c.ProductInfo.UpInterfaces.Any(i => i.Behavior.GetType().Name == "AccessoryInterfaceBehavior") || (c.ProductInfo.Interfaces.Values.Any(i => i.Attributes.ContainsString(_scopeBehaviorAttributeId) && i.Attributes[_scopeBehaviorAttributeId] == "Accessory") && !c.Connections.Values.Any(connection => connection.InterfaceInfo.IsDownDirection && connection.InterfaceInfo.Behavior is KitInterfaceBehavior && connection.Nodes.Count > 0)));
        }

        private string GetProductDescription(Node node)
        {
            int ctnAspectPosition;
            // The attribute value is the number of leading aspects to skip. For example, 2 over
            // aspects [A, B, C, Standard, D] gives "C, D", because aspects valued "Standard" are
            // left out.
            if (node.ProductInfo.Taxonomy != null && node.ProductInfo.Attributes.TryGet(_productInfoCategoryPrefixId, out ctnAspectPosition))
            {
                return string.Join(
                    ", ",
                    node.ProductInfo.Taxonomy.Aspects.Skip(ctnAspectPosition)
                        .Where(a => a.ValueId != StandardTaxonomyValue)
                        .Select(a => a.ValueDisplays[this._languageService.SystemLanguage.Key]));
            }

            // Without the prefix attribute or a taxonomy, the BOM product name from the property bag is used,
            // which may be null.
            return node.PropertyBag.GetProperty("BOMProductName") as string;
        }
    }
}
