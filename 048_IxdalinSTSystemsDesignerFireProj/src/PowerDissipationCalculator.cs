/*
 * Keeps a running PowerLossCurrent total on nodes up a chain of parents. When a node that counts
 * as a valid aux source is connected or disconnected, or when its aux power source setting becomes
 * valid or invalid, its contribution is added to or subtracted from each ancestor. The chain
 * follows each product's primary output interface. Per-product data, meaning the "PowerDissi"
 * value from the product information and the primary output interface, is read once at
 * construction. The subscriptions cover every interface id that carries the power-loss
 * transmission attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class PowerDissipationCalculator : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver
    {
        private readonly IModelHelper _helper;
        private readonly IProductInfoProvider _pim;
        private readonly IPimItemValueConverter _pimConverter;
        private readonly int _powerLossTransmissionAttributeId;
        private readonly int _auxSpecificPowerLossAttributeId;
        /// <summary>
        /// Filled for every product at construction; a product missing from AllProducts at that
        /// time makes the indexer in PropogateDown throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, PowerLossProductData> _productData = new Dictionary<int, PowerLossProductData>();

        public PowerDissipationCalculator(IModelHelper helper, IRuntimeChangeController change, IProductInfoProvider pim, IPimItemValueConverter pimConverter)
        {
            _helper = helper;
            _pim = pim;
            _pimConverter = pimConverter;

            // The attribute ids must be set before CollectPowerData and Subscribe run, because
            // both read them.
            _powerLossTransmissionAttributeId = _helper.GetAttributeId(FireModelDefinitions.PowerLossTransmissionAttribute);
            _auxSpecificPowerLossAttributeId = _helper.GetAttributeId(FireModelDefinitions.AuxSpecificPowerLossAttribute);
            CollectPowerData();
            Subscribe(helper, change);
        }

        #region IRuntimeChangePropertyObserver

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Values set while loading are skipped.
            if (change.Initialization)
            {
                return;
            }

            // Only a change in validity moves the totals: invalid to valid adds the node's
            // contribution and valid to invalid removes it. The old and new values are cast to
            // string.
            bool isValidOld = IsValidAuxSource(change.Node, (string)change.OldValue);
            bool isValidNew = IsValidAuxSource(change.Node, (string)change.NewValue);
            if (isValidOld != isValidNew)
            {
                Node parent = _helper.GetParent(change.Node);
                PropogateDown(parent, change.Node, isValidNew ? 1 : -1);
            }
        }
        #endregion

        #region IRuntimeChangeConnectionObserver

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            if (IsValidAuxSource(change.Node))
            {
                // On a connect the contribution is added starting at the remote node, and on a
                // disconnect it is subtracted.
                PropogateDown(change.RemoteNode, change.Node, change.Connect ? 1 : -1);
            }
        }
        #endregion

        private void Subscribe(IModelHelper helper, IRuntimeChangeController change)
        {
            // Collects the distinct ids of all interfaces that carry the transmission attribute
            // with any value, and subscribes once to each id.
            helper.AllProducts.Where(s => s.Interfaces.Values.Any(r => r.Attributes.ContainsInt(_powerLossTransmissionAttributeId))).ToList()
                .SelectMany(s => s.Interfaces.Values.Where(r => r.Attributes.ContainsInt(_powerLossTransmissionAttributeId))).Select(s => s.Id).Distinct().ToList()
                .ForEach(s => change.SubscribeConnectionChanged(s, this));
            change.SubscribePropertyChanged(FireModelDefinitions.AuxPowerSourceProperty, this);
        }

        /// <summary>
        /// The delta is computed once, as the node's own accumulated total plus the per-unit
        /// dissipation times Count. For example, a total of 2.5 with 0.5 per unit and a Count of 3
        /// gives a delta of 4.0, which is added to or subtracted from every ancestor. The walk
        /// stops at a product with no primary output interface (-1) or when no node is connected on
        /// that interface.
        /// </summary>
        private void PropogateDown(Node parent, Node node, int multiplier)
        {
            PowerLossProductData data = _productData[node.ProductInfo.Id];
            decimal delta = node.PropertyBag.GetProperty<decimal>(FireModelDefinitions.PowerLossCurrentProperty) + data.PowerLossCurrent * node.Count;
            while (parent != null)
            {
                PowerLossProductData parentData = _productData[parent.ProductInfo.Id];
                decimal value = parent.PropertyBag.GetProperty<decimal>(FireModelDefinitions.PowerLossCurrentProperty) + multiplier * delta;
                parent.PropertyBag.SetProperty(FireModelDefinitions.PowerLossCurrentProperty, value);
                if (parentData.PrimaryOutputInterfaceID == -1)
                {
                    parent = null;
                }
                else
                {
                    parent = parent.Connections[parentData.PrimaryOutputInterfaceID].Nodes.FirstOrDefault();
                }
            }
        }

        private void CollectPowerData()
        {
            foreach (ProductInfo product in _helper.AllProducts)
            {
                // The primary output is the first down interface whose transmission attribute
                // equals 1; when there is none, -1 ends the upward walk.
                var receiveTransmissionInterface = product.DownInterfaces.FirstOrDefault(s => s.Attributes.TryGet(_powerLossTransmissionAttributeId, out int value) && value == 1);
                PowerLossProductData data = new PowerLossProductData
                {
                    PrimaryOutputInterfaceID = receiveTransmissionInterface?.Id ?? -1,
                    PowerLossCurrent = _pimConverter.Convert<decimal>(_pim.GetProductProperty(product.Ctn, "PowerDissi"), NumberFormatInfo.InvariantInfo, 0)
                };
                _productData[product.Id] = data;
            }
        }

        /// <summary>
        /// A node without an aux power source property counts as a valid source.
        /// </summary>
        private bool IsValidAuxSource(Node node)
        {
            return !node.PropertyBag.InternalStorage.ContainsKey(FireModelDefinitions.AuxPowerSourceProperty) || IsValidAuxSource(node, node.PropertyBag.GetProperty<string>(FireModelDefinitions.AuxPowerSourceProperty));
        }

        /// <summary>
        /// The source is valid when the product has no specific aux attribute, or when the source
        /// is not null and appears as a substring of that attribute's value.
        /// </summary>
        private bool IsValidAuxSource(Node node, string auxSource)
        {
            return !node.ProductInfo.Attributes.TryGet(_auxSpecificPowerLossAttributeId, out string specificAux) || (auxSource != null && specificAux.Contains(auxSource));
        }
    }

    /// <summary>
    /// Cached per-product values used by PropogateDown to size a node's contribution and to find
    /// its next ancestor.
    /// </summary>
    internal class PowerLossProductData
    {
        public decimal PowerLossCurrent { get; set; }

        public int PrimaryOutputInterfaceID { get; set; }
    }
}
