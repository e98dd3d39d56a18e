/*
 * Hides products from selection based on the chosen firmware version and panel type. Changes and
 * undos of those two properties rebuild sets of product IDs whose availability attributes exclude
 * the current value: one project-wide set for firmware and one set per changed node for panel
 * type. IsAvailable consults both sets, and FilterChanged tells listeners to re-query after a set
 * changes. GetErrorMessage builds the user text for products blocked by firmware.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using ModelDefinitions = Ixdalin.ST.SystemsDesigner.Common.Model.ModelDefinitions;

    internal class PanelAvailabilityFilterRule : IAvailabilityFilterPropertyRule
    {
        #region Fields
        private readonly IModelHelper _modelHelper;

        private readonly IProductNameHander _productNameHander;

        /// <summary>
        /// Project-wide firmware exclusions, replaced as a whole on each firmware change rather
        /// than edited in place.
        /// </summary>
        private HashSet<int> _unavailableProductsForFirmware;

        /// <summary>
        /// Panel-type exclusions keyed by the node whose panel type changed. Nodes with no excluded
        /// products have no entry, and IsAvailable relies on this for its early exit.
        /// </summary>
        private readonly Dictionary<Node, HashSet<int>> _unavailableProductsForPanel;

        private readonly int _panelAvailabilityAttribute;

        private readonly int _firmwareAvailabilityAttribute;
        #endregion Fields

        #region Properties

        public string[] PropertiesToSubscribe => new[] { FireModelDefinitions.FirmwareVersionAvenar, FireModelDefinitions.PanelTypeProperty };
        #endregion Properties

        public PanelAvailabilityFilterRule(IModelHelper helper, IProductNameHander productNameHander, IRuntimeChangeController runtimeChangeController)
        {
            this._modelHelper = helper;
            this._productNameHander = productNameHander;
            // Attribute IDs are resolved once here and reused for every product lookup.
            this._panelAvailabilityAttribute = helper.GetAttributeId(ModelDefinitions.PanelAvailabilityAttribute);
            this._firmwareAvailabilityAttribute = helper.GetAttributeId(ModelDefinitions.FirmwareAvailabilityAttribute);
            this.PropertiesToSubscribe.ForEach(property => runtimeChangeController.SubscribePropertyChanged(property, this));
            // Only property changes are routed to Undo, which is why Undo casts the change without
            // checking.
            runtimeChangeController.SubscribeUndo(typeof(RuntimeChangeProperty), this);
            this._unavailableProductsForPanel = new Dictionary<Node, HashSet<int>>();
            this._unavailableProductsForFirmware = new HashSet<int>();
        }

        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            var changeProperty = (RuntimeChangeProperty)change;
            if (changeProperty.PropertyId == FireModelDefinitions.FirmwareVersionAvenar)
            {
                // On undo the filter is rebuilt from the old value, and the last flag marks the
                // resulting event as coming from undo.
                this.OnFilterForFirmware(change, undo, true);
            }
            else if (changeProperty.PropertyId == FireModelDefinitions.PanelTypeProperty)
            {
                this.OnFilterForPanel(change, undo, true);
            }
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            if (change.PropertyId == FireModelDefinitions.FirmwareVersionAvenar)
            {
                this.OnFilterForFirmware(change);
            }
            else if (change.PropertyId == FireModelDefinitions.PanelTypeProperty)
            {
                this.OnFilterForPanel(change);
            }
        }

        public event EventHandler<UnavailableProductsChangedEventArgs> FilterChanged;

        public string GetErrorMessage(ProductInfo product, Node node = null)
        {
            product.Attributes.TryGet(this._firmwareAvailabilityAttribute, out string firmware);
            // A missing firmware attribute, or the literal latest-version key, selects the
            // FirmwareVersionAvenarLatestVersion text. Any other value selects the
            // FirmwareVersionFpaLatest text.
            var latestFirmware = firmware == null || firmware == "FirmwareVersionAvenarLatestVersion" ? TextResources.Resources.FirmwareVersionAvenarLatestVersion : TextResources.Resources.FirmwareVersionFpaLatest;
#pragma warning disable SA1118
            // Transponders are named from their category, characteristics and type aspects, and
            // other products by their Ctn.
            return string.Format(TextResources.Resources.FirmwareAvailabilityError, product.Model.Type == ProductTypes.Transponder ? this._productNameHander.GetNameByAspects(product, "Category", "Characteristics", "Type") : product.Ctn,
                latestFirmware);
#pragma warning restore SA1118
        }

        public bool IsAvailable(Node node, ProductInfo product)
        {
            // The firmware check comes first and applies to every node, wherever the product is
            // placed.
            if (this._unavailableProductsForFirmware.Contains(product.Id))
            {
                return false;
            }

            if (this._unavailableProductsForPanel.Count == 0)
            {
                return true;
            }

            // Walks from the node up through its ancestors, and the nearest node with an entry
            // decides. An entry on a lower node therefore overrides one higher up, and a chain
            // without any entry means the product is available.
            var currentParentNode = node;
            while (currentParentNode != null)
            {
                if (this._unavailableProductsForPanel.TryGetValue(currentParentNode, out HashSet<int> value))
                {
                    return value.Contains(product.Id) == false;
                }

                currentParentNode = this._modelHelper.GetParent(currentParentNode);
            }

            return true;
        }

        private void OnFilterForFirmware(
                RuntimeChange change,
                bool isUndo = false,
                bool calledFromUndo = false)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            var changedProperty = (RuntimeChangeProperty)change;
            // Undo applies the old value and a normal change applies the new one. A null value
            // leaves the current exclusions untouched and raises nothing.
            var oldPanel = isUndo ? changedProperty?.OldValue?.ToString() : changedProperty?.NewValue?.ToString();
            if (oldPanel == null)
            {
                return;
            }

            this._unavailableProductsForFirmware = this.FindUnavailableProductsForFirmware(oldPanel);
            // Raised after every non-null firmware change, even when the excluded set is
            // unchanged.
            this.FilterChanged?.Invoke(this, new UnavailableProductsChangedEventArgs(changedProperty.Node, calledFromUndo, this));
        }

        private HashSet<int> FindUnavailableProductsForFirmware(string currentFirmware)
        {
            return this._modelHelper.AllProducts.Where(p => !this.IsAvailableForFirmware(currentFirmware, p)).Select(p => p.Id).ToHashSet();
        }

        private bool IsAvailableForFirmware(string currentFirmware, ProductInfo product)
        {
            product.Attributes.TryGet(this._firmwareAvailabilityAttribute, out string firmware);
            // Products without a firmware attribute are available for every firmware; otherwise
            // the attribute must equal the current firmware exactly.
            return firmware == null || currentFirmware == firmware;
        }

        private void OnFilterForPanel(
            RuntimeChange change,
            bool isUndo = false,
            bool calledFromUndo = false)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            var changedProperty = (RuntimeChangeProperty)change;
            var oldPanel = isUndo ? changedProperty?.OldValue?.ToString() : changedProperty?.NewValue?.ToString();
            if (oldPanel == null)
            {
                return;
            }

            var unavailableProducts = this.FindUnavailableProductsForPanel(oldPanel);
            // True when the node has no entry yet or its stored set differs, so an identical
            // recomputation does not raise FilterChanged.
            var isValidForPanel = this._unavailableProductsForPanel.ContainsKey(changedProperty.Node) == false || this._unavailableProductsForPanel[changedProperty.Node].SetEquals(unavailableProducts) == false;
            if (unavailableProducts.Count > 0 && isValidForPanel)
            {
                this._unavailableProductsForPanel[changedProperty.Node] = unavailableProducts;
                this.FilterChanged?.Invoke(this, new UnavailableProductsChangedEventArgs(changedProperty.Node, calledFromUndo, this));
            }
            else if (unavailableProducts.Count == 0 && this._unavailableProductsForPanel.Remove(changedProperty.Node))
            {
                this.FilterChanged?.Invoke(this, new UnavailableProductsChangedEventArgs(changedProperty.Node, calledFromUndo, this));
            }
        }

        private HashSet<int> FindUnavailableProductsForPanel(string currentPanel)
        {
            return this._modelHelper.AllProducts.Where(p => !this.IsAvailableForPanel(currentPanel, p)).Select(p => p.Id).ToHashSet();
        }

        private bool IsAvailableForPanel(string currentPanel, ProductInfo product)
        {
            product.Attributes.TryGet(this._panelAvailabilityAttribute, out string panels);
            // The attribute is a comma-separated list compared entry by entry with the panel type,
            // without trimming. For example, with "A,B" panel "B" is allowed and panel "C" is not.
            // A missing attribute allows every panel.
            return panels == null || panels.Split(',').Contains(currentPanel);
        }
    }
}
