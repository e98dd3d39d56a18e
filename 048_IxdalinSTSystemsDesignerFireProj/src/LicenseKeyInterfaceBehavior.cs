using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Runtime Behavior for LicenseKeyInterface.
    /// </summary>
    /// <remarks>
    /// This behavior connects and disconnects license keys depending on the Network Extensions connected to the panel.
    /// If an Opc extension is connected to the panel, an Opc license key will be connected to the panel.
    /// If a Va extension is connected to the panel, a Va license key will be connected to the panel.
    /// If both an Opc and a Va extension are connected to the panel, an OpcVa license key will be connected to the panel.
    /// </remarks>
    internal class LicenseKeyInterfaceBehavior : IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver, IPipelineCalculator
    {
        /// <summary>
        /// These strings must equal the LicenseKeyMapping attribute values on the extension and key
        /// products; IsMappingOfType compares them exactly.
        /// </summary>
        private const string OpcExtension = "OPC";
        private const string VaExtension = "VA";
        private const string OpcVaExtension = "OPCVA";

        private readonly IModelHelper _modelHelper;
        private readonly IRuntime _runtime;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly int _licenseKeyMappingId;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseKeyInterfaceBehavior"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtime">The runtime object.</param>
        /// <param name="runtimeHelper">The runtime helper.</param>
        ///  <param name="runtimeChangeController ">The runtime change controller.</param>
        public LicenseKeyInterfaceBehavior(IModelHelper modelHelper, IRuntime runtime, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController)
        {
            _modelHelper = modelHelper;
            _runtime = runtime;
            _runtimeHelper = runtimeHelper;

            // The attribute id is looked up once, so IsMappingOfType only needs an integer lookup
            // on each product.
            _licenseKeyMappingId = _modelHelper.GetAttributeId(FireModelDefinitions.LicenseKeyMappingAttribute);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            // The firmware version is read on the root node, so a change there queues every
            // first-level child, since any panel's license support may have changed.
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
        }
        
        /// <inheritdoc />
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            if (!node.IsRooted)
            {
                return true;
            }

            Node panel = _modelHelper.GetParent(node);
            // Only a node whose parent is the root counts as a panel; keys satisfied below any
            // other parent do not trigger a recalculation.
            if (IsPanel(panel))
            {
                // The work is deferred to the pipeline rather than done inline, so Calculate runs
                // over the whole panel after the current change completes.
                _runtime.AddToPipeline(this, panel);
            }

            return true;
        }

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            if (change.PropertyId == FireModelDefinitions.PanelTypeProperty)
            {
                _runtime.AddToPipeline(this, change.Node);
            }
            else if (change.PropertyId == FireModelDefinitions.FirmwareVersionFpa)
            {
                _modelHelper.GetChildren(change.Node, EducationLevel.First)
                    .ForEach(p => { _runtime.AddToPipeline(this, p); });
            }
        }
        
        /// <inheritdoc />
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // A node that is still rooted is being moved rather than removed, so the keys are left
            // alone.
            if (node.IsRooted)
            {
                return;
            }

            Node panel = _modelHelper.GetParent(host);
            SearchContext context = node.RuntimeContext.Runtime.CurrentTransaction.Context;

            // The host, meaning the extension that lost its key, is removed before the panel is
            // queued for recalculation.
            _runtimeHelper.Remove(host, context);

            _runtime.AddToPipeline(this, panel);
        }
        
        /// <inheritdoc />
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);

            // All keys are removed and rebuilt on every calculation rather than patched, so
            // changes to extension counts, panel type or firmware never leave stale combinations
            // behind. A panel that no longer supports keys ends up with none.
            RemoveLicenseKeys(node, context);

            if (PanelSupportsLicenseKeys(node))
            {
                AddLicenseKeys(node, context);
            }
        }
        
        /// <summary>
        /// Removes Va, Opc, and OpcVa license keys from the panel.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <param name="context">The search context.</param>
        private void RemoveLicenseKeys(Node panel, SearchContext context)
        {
            List<Node> extensions = NetworkingHelper.GetExtensions(panel)
                .Where(e => IsMappingOfType(e.ProductInfo, OpcExtension) || IsMappingOfType(e.ProductInfo, VaExtension))
                .ToList();

            if (extensions.Count == 0)
            {
                return;
            }

            // The interface id is taken from the first extension only, which assumes every OPC and
            // VA extension uses the same license key interface id.
            int extensionInterfaceId = extensions[0].ProductInfo.DownInterfaces
                .First(inter => inter.Behavior == this).Id;

            foreach (Node extension in extensions)
            {
                // The node list is copied first because removing a key changes the connection
                // being enumerated.
                foreach (Node key in extension.Connections[extensionInterfaceId].Nodes.ToList())
                {
                    _runtimeHelper.Remove(key, context);
                }
            }
        }
        
        /// <summary>
        /// Adds appropriate license keys to the panel, based on the installed extensions.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <param name="context">The search context.</param>
        private void AddLicenseKeys(Node panel, SearchContext context)
        {
            List<Node> allExtensions = NetworkingHelper.GetExtensions(panel);

            Queue<Node> extensionsOpc = new Queue<Node>(allExtensions.Where(e => IsMappingOfType(e.ProductInfo, OpcExtension)));
            Queue<Node> extensionsVa = new Queue<Node>(allExtensions.Where(e => IsMappingOfType(e.ProductInfo, VaExtension)));

            // Each combined key pairs one OPC with one VA extension, and the rest get single keys.
            // For example, 3 OPC and 1 VA give 1 OPCVA key and 2 OPC keys.
            int combinedLicenseKeysToConnect = Math.Min(extensionsOpc.Count, extensionsVa.Count);

            int individualOpcLicenseKeysToConnect = extensionsOpc.Count - combinedLicenseKeysToConnect;
            int individualVaLicenseKeysToConnect = extensionsVa.Count - combinedLicenseKeysToConnect;

            // Combined keys must be connected first because they dequeue the paired extensions,
            // leaving only the unpaired ones for the individual loops.
            this.ConnectCombinedLicenseKeys(extensionsOpc, extensionsVa, combinedLicenseKeysToConnect, context);
            this.ConnectIndividualLicenseKeys(extensionsOpc, OpcExtension, individualOpcLicenseKeysToConnect, context);
            this.ConnectIndividualLicenseKeys(extensionsVa, VaExtension, individualVaLicenseKeysToConnect, context);
        }
        
        /// <summary>
        /// Helper method for connecting CombinedLicenseKeys
        /// </summary>
        /// <param name="extensionsOpc">The Opc Extension nodes we need to create combined license keys for.</param>
        /// <param name="extensionsVa">The Va Extension nodes we need to create combined license keys for.</param>
        /// <param name="licenseKeysToConnect">The number of combined license keys we need to create</param>
        /// <param name="context">The search context.</param>
        private void ConnectCombinedLicenseKeys(Queue<Node> extensionsOpc, Queue<Node> extensionsVa, int licenseKeysToConnect, SearchContext context)
        {
            for (int i = 0; i < licenseKeysToConnect; i++)
            {
                Node extensionOpc = extensionsOpc.Dequeue();
                Node extensionVa = extensionsVa.Dequeue();

                InterfaceInfo inter = extensionOpc.ProductInfo.DownInterfaces.First(inter => inter.Behavior == this);

                ProductInfo licenseKeyOpcVa = inter.Products.First(p => IsMappingOfType(p, OpcVaExtension));

                // One OPCVA key node is created on the OPC extension and then also connected to
                // the VA extension, so a single key is shared by the pair.
                Node licenseKeyNodeOpcVa = _runtimeHelper.CreateNewAndConnect(licenseKeyOpcVa, 1, inter, extensionOpc, context);
                _runtimeHelper.Connect(licenseKeyNodeOpcVa, inter, extensionVa, context);
            }
        }
        
        /// <summary>
        /// Helper method for connecting individual license keys
        /// </summary>
        /// <param name="extensions">The Opc or Va Extension nodes we need to create license keys for.</param>
        /// <param name="licenseKeyType">The LicenseKeyMapping of LicenseKeys we should create.</param>
        /// <param name="licenseKeysToConnect">The number of license keys we need to create</param>
        /// <param name="context">The search context.</param>
        private void ConnectIndividualLicenseKeys(Queue<Node> extensions, string licenseKeyType, int licenseKeysToConnect, SearchContext context)
        {
            for (int i = 0; i < licenseKeysToConnect; i++)
            {
                Node extension = extensions.Dequeue();
                InterfaceInfo inter = extension.ProductInfo.DownInterfaces.First(inter => inter.Behavior == this);

                ProductInfo licenseKey = inter.Products.First(p => IsMappingOfType(p, licenseKeyType));

                _ = _runtimeHelper.CreateNewAndConnect(licenseKey, 1, inter, extension, context);
            }
        }

        /// <summary>
        /// Determines whether the specified panel supports license keys.
        /// </summary>
        /// <param name="node">The candidate panel to check.</param>
        /// <returns>True, if the panel supports license keys, otherwise false.</returns>
        private bool PanelSupportsLicenseKeys(Node node)
        {
            // Keys are supported only while the project's firmware is legacy for FPA panels and
            // the panel is one of the three listed types.
            return FirmwareHelper.IsSystemLegacyForFpaPanels(node.RuntimeContext.Runtime.Root) && (node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel")
                    || node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "ModularFirePanel")
                    || node.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "ModularFirePanelPreconfigured"));
        }

        /// <summary>
        /// Determines whether the product has mapping of given license key type.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="type">Type.</param>
        /// <returns>True if the product is of given type.</returns>
        private bool IsMappingOfType(ProductInfo product, string type)
        {
            // A product without the mapping attribute never matches, whatever type is asked for.
            return product.Attributes.TryGet(_licenseKeyMappingId, out string value) && value == type;
        }

        /// <summary>
        /// Determines whether the node is a panel.
        /// </summary>
        /// <param name="panel">The panel.</param>
        /// <returns>True if the node is a panel.</returns>
        private bool IsPanel(Node panel)
        {
            return _modelHelper.GetParent(panel) == panel.RuntimeContext.Runtime.Root;
        }
    }
}
