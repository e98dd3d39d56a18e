/*
 * Keeps the networking settings of the fire panels in the project model consistent. For each main
 * networking panel, it picks the cheapest converter products that can reach the panel's neighbours
 * and extensions. The constructor resolves model ids, subscribes to property and connection
 * changes, and precomputes every converter combination for each distinct panel port layout, sorted
 * by price. Change handlers copy technology and mode from the root, refresh panel flags and
 * errors, and queue the service in the runtime pipeline. Calculate then evaluates the panels as a
 * ring in two passes and writes each result through SetConfiguration, which replaces the converter
 * nodes attached to the panel.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// State shared between calls lives in fields: the floor values _lowestNetworkingTechnology and
    /// _lowestNetworkingMode, which CalculateInternal resets and GetBestConfiguration raises; the
    /// view list _items; and the converter nodes remembered for each panel.
    /// </summary>
    internal class NetworkingService : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver, IPipelineCalculator, IRuntimeCommitObserver, INavigationalView
    {
        /// <summary>
        /// Name of the transaction that SynchronizeNewNode opens. While it is current,
        /// PropertyChanged ignores changes on nodes other than Root, so copying the root value onto
        /// a new node does not start propagation again.
        /// </summary>
        public const string SynchronizeTechnologyOrModeTransaction = "SynchronizeTechnologyOrModeTransaction";


        
        #region Networking calculations

        /// <summary>
        /// Only helper and runtimeChangeController are checked for null; the other dependencies are
        /// stored as given. The fields filled at the end must keep their order: _productsPortsCache
        /// must exist before GetAllPossibleConfigurations fills it through GetNodePorts,
        /// _networkingConverters must be set before GetCombinedNetworkingConverters reads it, and
        /// both converter lists must exist before the configurations are generated.
        /// </summary>
        public NetworkingService(IRuntime runtime, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, IModelHelper helper, IModelErrorRegister modelErrorRegister, ISelector selector, HousingCalculator housingCalculator, IProductNameHander productNameHandler, ILocalizationService localizationService)
        {
            ArgumentChecker.ThrowIfNullFast(helper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            this._runtime = runtime;
            this._runtimeHelper = runtimeHelper;
            this._helper = helper;
            this._modelErrorRegister = modelErrorRegister;
            this._selector = selector;
            this._housingCalculator = housingCalculator;
            this._productNameHandler = productNameHandler;
            this._localizationService = localizationService;
            // Interface and attribute names are resolved to integer ids once here, and all later
            // lookups compare these ids.
            this._panelToSystemId = _helper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            this._panelTypeToPanelId = _helper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
            this._panelNetworkingElementsInterfaceId = _helper.GetInterfaceIdByName(FireModelDefinitions.PanelNetworkingElementsInterface);
            this._panelInterfaceToPanelInterfaceId = _helper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
            this._networkingExtensionsInterfaceId = this._helper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
            this._vaExtensionsInterfaceId = this._helper.GetInterfaceIdByName(FireModelDefinitions.VoiceAlarmExtensionsInterface);
            this._remoteServicesInterfaceId = this._helper.GetInterfaceIdByName(FireModelDefinitions.RemoteServicesToPanelInterface);
            this._networkingMainNodeAttributeId = _helper.GetAttributeId(FireModelDefinitions.NetworkingMainNodeAttribute);
            this._focModeAttributeId = _helper.GetAttributeId(FireModelDefinitions.FocModeAttribute);
            this._canInputsAttributeId = _helper.GetAttributeId(FireModelDefinitions.CanInputsAttribute);
            this._rj45InputsAttributeId = _helper.GetAttributeId(FireModelDefinitions.Rj45InputsAttribute);
            this._canOutputsAttributeId = _helper.GetAttributeId(FireModelDefinitions.CanOutputsAttribute);
            this._rj45OutputsAttributeId = _helper.GetAttributeId(FireModelDefinitions.Rj45OutputsAttribute);
            this._focOutputsAttributeId = _helper.GetAttributeId(FireModelDefinitions.FocOutputsAttribute);
            this._networkingConverterAttributeId = _helper.GetAttributeId(FireModelDefinitions.NetworkingConverterAttribute);
            this._networkNodeAttributeId = _helper.GetAttributeId(FireModelDefinitions.NetworkNodeAttribute);
            // Each of these property ids, plus the literal names Count and ProjectCountry, routes
            // its changes to PropertyChanged; ProjectCountry has no branch of its own and only
            // reaches the default handling.
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.NetworkModeProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.NetworkTechnologyProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.NetworkExtensionTechnologyProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.DistanceNodeProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.DistanceExtensionProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PremiumLicenseProperty, this);
            // Connection changes between panels and system, between panel interfaces, and on
            // networking extensions call ConnectionChanged, which rebuilds the panel flags for the
            // root.
            runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);
            runtimeChangeController.SubscribeConnectionChanged(_panelInterfaceToPanelInterfaceId, this);
            runtimeChangeController.SubscribeConnectionChanged(_networkingExtensionsInterfaceId, this);
            // Also subscribes every down interface of any product whose network node attribute
            // equals 1, so connecting or disconnecting such a node calls ConnectionChanged too.
            _helper.AllProducts.SelectMany(s => s.DownInterfaces).Where(s => { int i;
                return (s.Attributes.TryGet(_networkNodeAttributeId, out i) && i == 1);}).ForEach(s => runtimeChangeController.SubscribeConnectionChanged(s.Id, this));
            _productsPortsCache = new Dictionary<ProductInfo, NetworkingPanelPorts>();
            _networkingConverters = GetNetworkingConverters();
            _combinedNetworkingConverters = GetCombinedNetworkingConverters();
            _configs = GetAllPossibleConfigurations();
        }

        /// <summary>
        /// Used as the system node for the whole network: ConnectionChanged, the propagation
        /// methods, the floors and the network-wide messages all work on it.
        /// </summary>
        public Node Root => this._runtime.Root;

        /// <summary>
        /// This service is just for the NetworkingView, but is invoked for every product message. To avoid too much recalculations the service is informed when it has to do something (Active property).
        /// Actually something has to be done always, because of error messages which are shown on the product itself (to avoid a second calculation round, which would need more performance). But when the visibility of the NetworkingView is changed, we have to recalculate the available networking connections between the panels.
        /// </summary>
        public bool Active
        {
            get => this._active;
            set
            {
                this._active = value;
                // Turning the view on refreshes the list once. Because _active is already true at
                // this point, RefreshItems clears and refills the list even without force.
                if (this._active)
                {
                    var items = this.GetConfiguredNetworkingMainNodes();
                    this.RefreshItems(items, force: false);
                }
            }
        }

        public IEnumerable<Node> Items
        {
            get
            {
                // The collection is created on first read and then filled by UpdateItems with
                // force. Before that, RefreshItems does nothing because _items is null.
                if (this._items == null)
                {
                    this._items = new ObservableCollection<Node>();
                    UpdateItems();
                }
                return this._items;
            }
        }

        /// <summary>
        /// Always forces the refresh, unlike the calls from Active and CalculateInternal, which
        /// only refresh while the view is active.
        /// </summary>
        public void UpdateItems()
        {
            var items = this.GetConfiguredNetworkingMainNodes();
            this.RefreshItems(items);
        }

        /// <summary>
        /// Any subscribed connection change treats the root as the system. Panel flags and the node
        /// count are updated at once, and the full calculation is queued for the root.
        /// </summary>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            UpdatePanels(this.Root);
            _runtime.AddToPipeline(this, this.Root);
        }

        /// <summary>
        /// Handles each subscribed property change in a fixed order. Panel and count updates run
        /// even while loading, and the loading check stops everything after them. New nodes take
        /// their technology or mode from the root. A technology or mode change spreads from the
        /// changed node to the others. Remaining changes on rooted nodes queue the calculation.
        /// </summary>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            // Writes made by SynchronizeNewNode arrive here inside its transaction; skipping
            // non-root nodes stops the copied value from being propagated to every panel again.
            if (_runtime.CurrentTransaction.Name == SynchronizeTechnologyOrModeTransaction && change.Node != Root)
                return;

            // A new panel type or license changes which panels can be networked, so the panels
            // under the changed node's parent are rebuilt. A node without a parent is skipped.
            if (change.PropertyId == FireModelDefinitions.PanelTypeProperty || change.PropertyId == FireModelDefinitions.PremiumLicenseProperty)
            {
                var system = _helper.GetParent(change.Node);
                if (system != null) UpdatePanels(system);
            }
            else if (change.PropertyId == "Count")
            {
                int nodeValue;
                // Only nodes whose product carries network node attribute 1 count towards the
                // network size; for those, the total over the root's children is recomputed.
                if (change.Node.ProductInfo.Attributes.TryGet(this._networkNodeAttributeId, out nodeValue) && nodeValue == 1)
                {
                    this.UpdateNetworkingSystem(change.Node.RuntimeContext.Runtime.Root);
                }
            }

            // During loading the stored values are kept as they are: nothing is synchronized,
            // propagated or queued.
            if (context.Loading)
                return;

            // When a technology or mode property is first set on a new node, the node takes the
            // root's current value instead of spreading its own. License-key panel interfaces are
            // not copied here and continue to the checks below.
            if (change.Initialization && !IsPanelInterfaceOfGroup(change.Node, NetworkingHelper.LicenceKeyGroup))
            {
                if (change.PropertyId == FireModelDefinitions.NetworkTechnologyProperty ||
                    change.PropertyId == FireModelDefinitions.NetworkModeProperty)
                {
                    this.SynchronizeNewNode(change.Node, change.PropertyId);
                    this.EnableModeAndComment(change.Node);
                    return;
                }
            }
            // special handling when network technology or mode are changed at the main node.
            // This change will be propagated to all other nodes with a low level error
            if (change.PropertyId == FireModelDefinitions.NetworkTechnologyProperty)
            {
                // A technology set on any node is written to Root and to every main networking
                // node, with an info message on Root. Only a change on Root itself goes on to
                // queue the calculation.
                string currentTechnology = (string)change.NewValue;
                PropagateNewTechnology(currentTechnology);
                this.ShowInfoChangeTechnology(currentTechnology);
                if (change.Node != Root)
                    return;
            }
            else if (change.PropertyId == FireModelDefinitions.NetworkModeProperty)
            {
                // Mode is handled like technology, but PropagateNewMode reaches every child that
                // has an integer networking main node attribute, extensions included.
                string currentMode = (string)change.NewValue;
                PropagateNewMode(currentMode);
                this.ShowInfoChangeMode(currentMode);

                if (change.Node != Root)
                    return;
            }

            // default handling
            if (change.Node.IsRooted && !change.Initialization)
            {
                // Queued for the root, so CalculateInternal recalculates all main networking nodes
                // and not just the changed one.
                this._runtime.AddToPipeline(this, this.Root);
            }
        }

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            if (this._items != null)
            {
                // Only an undo, identified by this transaction name, rebuilds the list, and only
                // after the view has read Items; other commits leave the list to
                // CalculateInternal.
                if (transaction?.Name == "UndoTransactionName")
                {
                    this.UpdateItems();
                }
            }
        }

        /// <summary>
        /// The node passed in is not used. When the selector has a state, its selected node is
        /// added to the nodes whose mode editability and distance errors are refreshed before the
        /// network is recalculated.
        /// </summary>
        public void Calculate(Node node, SearchContext context)
        {
            this.EnableModeAndComment(this._selector.State != null ? this._selector.SelectedNode : null);
            this.HandleErrors(this._selector.State != null ? this._selector.SelectedNode : null);
            this.CalculateInternal(context);
        }

        /// <summary>
        /// Evaluates the main networking nodes as a ring: each node's left neighbour is the node
        /// before it, and the first node's left neighbour is the last. Example: for nodes A, B, C
        /// the pairs checked are (A, C), (B, A), (C, B). With one node, its neighbour is itself,
        /// which GetBestConfiguration treats as having no link to build.
        /// </summary>
        private void CalculateInternal(SearchContext context)
        {
            // VA limit errors are cleared first, so they remain only if this run fails again.
            UnRegisterAllLimitVaErrors();
            var networkingNodes = this.GetConfiguredNetworkingMainNodes();
            this.RefreshItems(networkingNodes, false);
            // With no main networking nodes, nothing is written, and panels keep their previous
            // flags and converter nodes.
            if (networkingNodes.Count == 0) return;
            // Both floors start from the root's chosen technology and mode; GetBestConfiguration
            // raises them while picking the link port of each panel.
            this.InitLowestTechnologyAndMode();

            // The number of nodes from GetVANodes decides whether links must use CAN: with two or
            // more, only CAN outputs qualify as the first link port between panels.
            int numberOfVAs = GetVANodes().Count();
            var configs = new Dictionary<Node, NetworkingConfiguration>();
            // previousNode starts at the last node, so the first node is linked to it and the ring
            // is closed.
            var previousNode = networkingNodes.Last();
            networkingNodes.ForEach(currentNode =>
            {// first check all possibilities
                configs[currentNode] = this.GetBestConfiguration(currentNode, numberOfVAs, previousNode);
                previousNode = currentNode;
            });
            // This pass runs after the floors have risen during the first one, and any
            // configuration that is missing or below the current floors is computed again.
            // previousNode still holds the last node from the first pass, so the ring is closed
            // the same way.
            networkingNodes.ForEach(currentNode =>
            {// second, check the combination of previous calculations
                if (this.IsInvalidConfig(configs[currentNode]))
                {
                    configs[currentNode] = GetBestConfiguration(currentNode, numberOfVAs, previousNode);
                }
                previousNode = currentNode;
            });


            // One panel without a valid configuration fails the whole network: every panel gets a
            // null configuration, which clears its flags and removes its converter nodes. With
            // more than one VA node, a limit error is also registered.
            if (configs.Values.Any(c => c == null))
            {
                if (numberOfVAs > 1)
                {
                    this.RegisterLimitVaError(networkingNodes);
                }

                configs.ForEach(kv => SetConfiguration(kv.Key, null, context));
                return;
            }

            // Results are written only after every panel has one, so no panel is left on a partly
            // applied network.
            configs.ForEach(kv => SetConfiguration(kv.Key, kv.Value, context));
        }

        /// <summary>
        /// Walks the price-ordered configurations of the panel's port layout and returns a copy of
        /// the cheapest one that passes three checks: it serves the remote services extensions of
        /// panels PanelHelper.IsAvenarPanel accepts, it links both ring neighbours through two
        /// compatible ports, and it gives every remaining extension a free port. Returns null when
        /// none fits. The left link uses the previous node's distance and the right link uses this
        /// node's own distance.
        /// </summary>
        private NetworkingConfiguration GetBestConfiguration(Node currentNode, int numberVoiceAlarmsSystem, Node previousNode)
        {
            var configs = ProductConfigurations(currentNode);
            var systemTechnology = GetNetworkingTechnology(this.Root);
            var systemFocMode = GetNetworkingMode(this.Root);
            var distanceLeft = GetDistance(previousNode);
            var distanceRight = GetDistance(currentNode);
            var extensionTechnologies = new Dictionary<Node, NetworkingTechnology>();
            // The predicate has side effects: extensionTechnologies is rebuilt on every call and
            // conf.Technology is written on the cached configuration object. Because
            // FirstOrDefault stops at the first match, both hold the values of the accepted
            // configuration afterwards.
            var config = configs.FirstOrDefault(conf =>
            {
                // Collects all outputs of all devices in the configuration, lowest technology
                // value first. outList is the pool of ports still free for links and extensions.
                var allInterfaces = conf.Items.SelectMany((s, i) => s.Outputs.Select(r => r));
                var outInterfaces = allInterfaces.OrderBy(o => (int)o.Technology);
                var outList = outInterfaces.ToList();
                var extensions = NetworkingHelper.GetExtensions(currentNode);
                extensionTechnologies = new Dictionary<Node, NetworkingTechnology>();
                // Devices not yet taken for a remote services extension; a device taken for one is
                // no longer offered for the panel links.
                var unusedDevices = conf.Items.ToList();
                NetworkingInterface outFocA = default(NetworkingInterface);
                NetworkingInterface outFocB = default(NetworkingInterface);
                if (PanelHelper.IsAvenarPanel(currentNode))
                {
                    foreach (var extension in extensions.Where(n =>
                        n.ProductInfo.DownInterfaces.Any(i => i.Id == _remoteServicesInterfaceId)).ToList())
                    {
                        var extensionTechnology = GetNetworkingTechnology(extension);
                        var distanceToExtension = GetDistance(extension);
                        // For each remote services extension, the cheapest remaining device with a
                        // suitable non-CAN output is taken whole, so all its outputs leave the
                        // free pool, not only the one used.
                        var converter = unusedDevices.OrderBy(i => i.Price).FirstOrDefault(c => c.Outputs.Any(output =>
                            output.Technology != NetworkingTechnology.Can &&
                            output.MaxDistance >= distanceToExtension &&
                            NetworkingHelper.IsCompatible(output.Technology, extensionTechnology) &&
                            NetworkingHelper.IsCompatible(output.Mode, systemFocMode)));

                        // One unserved remote services extension rejects the whole configuration.
                        if (converter == null) return false;

                        unusedDevices.Remove(converter);
                        converter.Outputs.ForEach(p => outList.Remove(p));
                        // Removing the extension here keeps it out of the general extension loop
                        // below. The foreach runs over a copy, so the removal does not disturb it.
                        extensions.Remove(extension);
                        // The extension is recorded with the technology of the converter's first
                        // output that passed the check.
                        extensionTechnologies[extension] = converter.Outputs.First(output =>
                            output.Technology != NetworkingTechnology.Can &&
                            output.MaxDistance >= distanceToExtension &&
                            NetworkingHelper.IsCompatible(output.Technology, extensionTechnology) &&
                            NetworkingHelper.IsCompatible(output.Mode, systemFocMode)).Technology;
                    }
                }

                // Skipped when the panel is its own neighbour, that is, when it is the only main
                // networking node.
                if (currentNode != previousNode)
                { // panels between extensions needs to link two FO ports
                  // device with lower price are prefered except Remote Services
                    foreach (var converter in unusedDevices)
                    {
                        // Devices are visited in configuration order, and each gives at most one
                        // of the two link ports, so A and B come from different devices. A must
                        // reach the longer neighbour distance and B the shorter. Example: left 300
                        // m and right 1200 m mean A needs MaxDistance of at least 1200 and B at
                        // least 300.
                        if (!IsInitialized(outFocA))
                        { // first FocPort
                            // Besides distance and compatibility with the system settings, A must
                            // meet the technology floor. An EthFoc output below the mode floor is
                            // rejected, and with two or more VA nodes only CAN outputs are
                            // accepted.
                            outFocA = converter.Outputs.FirstOrDefault(output =>
                                output.MaxDistance >= Math.Max(distanceLeft, distanceRight) &&
                                NetworkingHelper.IsCompatible(output.Technology, systemTechnology) &&
                                NetworkingHelper.IsCompatible(output.Mode, systemFocMode) &&
                               (numberVoiceAlarmsSystem < 2 || output.Technology == NetworkingTechnology.Can) &&
                               output.Technology >= _lowestNetworkingTechnology &&
                               !(output.Technology == NetworkingTechnology.EthFoc && output.Mode < _lowestNetworkingMode));

                        }
                        else if (!IsInitialized(outFocB))
                        { // second FocPort
                            // B only has to match A's technology and mode; the floors and the VA
                            // rule are not checked again for it.
                            outFocB = converter.Outputs.FirstOrDefault(output =>
                                output.MaxDistance >= Math.Min(distanceLeft, distanceRight) &&
                                NetworkingHelper.IsCompatible(output.Technology, outFocA.Technology) &&
                                NetworkingHelper.IsCompatible(output.Mode, outFocA.Mode));
                        }
                    }
                    // Without two link ports, the panel cannot sit in the ring with this
                    // configuration, so the configuration is rejected.
                    if (!IsInitialized(outFocA) || !IsInitialized(outFocB)) return false;

                    // to do not recalculate the possibilities in the next loop we remove it
                    outList.Remove(outFocA);
                    outList.Remove(outFocB);
                }

                // go over the remaining extensions and try to find a free FOC port
                foreach (var extension in extensions)
                {
                    var extensionTechnology = GetNetworkingTechnology(extension);
                    var distanceToExtension = GetDistance(extension);
                    // Each remaining extension takes the first free non-CAN output, in ascending
                    // technology order, that reaches its distance and matches its technology and
                    // the system mode. One extension without a port rejects the configuration.
                    var focOut = outList.FirstOrDefault(output => output.Technology != NetworkingTechnology.Can &&
                                                                  output.MaxDistance >= distanceToExtension &&
                                                              NetworkingHelper.IsCompatible(output.Technology, extensionTechnology) &&
                                                              NetworkingHelper.IsCompatible(output.Mode, systemFocMode));
                    if (IsInitialized(focOut))
                    {
                        outList.Remove(focOut);
                        extensionTechnologies[extension] = focOut.Technology;
                    }
                    else
                    { // cant handle the extensions
                        return false;
                    }
                }

                if (currentNode != previousNode)
                {
                    // Only the first link port raises the floors, so panels evaluated later must
                    // offer at least this technology and mode.
                    this.UpdateLowestTechnologyAndMode(outFocA);
                    conf.Technology = outFocA.Technology;
                }
                else
                {
                    // A lone panel has no link port and gets the default technology value.
                    conf.Technology = default(NetworkingTechnology);
                }

                return true;
            });

            // The returned object is new, but Items is the same list as in the cached
            // configuration.
            return config != null
                ? new NetworkingConfiguration {ExtensionTechnologies = extensionTechnologies, Items = config.Items, Mode = config.Mode, Technology = config.Technology, Price = config.Price}
                : null;
        }

        /// <summary>
        /// Counts the RJ45 copper outputs of the panel, or of its connected panel type when the
        /// panel itself has none. It subtracts the two ports taken by an Ethernet ring unless the
        /// network uses CAN or has a single main node. Example: 4 ports in a 3-node Ethernet
        /// network leave 2, so 3 extensions fail. The free count is returned for the error text.
        /// </summary>
        private bool HasAvailablePorts(Node node, int numberOfExtensions, out int numberOfAvailablePorts)
        {
            var numberOfNetworkingNodes = this.GetConfiguredNetworkingMainNodes().Count();
            var technology = GetNetworkingTechnology(node);
            var availablePortsOnNode = GetNetworkingInterfaceOfType(node.ProductInfo, this._rj45OutputsAttributeId,
                NetworkingTechnology.EthCopper).Count;
            Connection panelType;
            if (availablePortsOnNode == 0 &&
                node.Connections.TryGetValue(_panelTypeToPanelId, out panelType) &&
                panelType.Nodes.Any())
            {
                availablePortsOnNode = GetNetworkingInterfaceOfType(panelType.Nodes.First().ProductInfo,
                    this._rj45OutputsAttributeId, NetworkingTechnology.EthCopper).Count;
            }
            // && binds tighter than ||, so the CAN networking flag only counts when the technology
            // value is 0.
            numberOfAvailablePorts = technology == NetworkingTechnology.Can
                                            || technology == 0 && node.PropertyBag.GetProperty<bool>(FireModelDefinitions.CanNetworkingProperty)
                                            || numberOfNetworkingNodes == 1
                ? availablePortsOnNode
                : availablePortsOnNode - NumberOfPortsUsedInNetworking;

            return numberOfAvailablePorts >= numberOfExtensions;
        }

        /// <summary>
        /// Registered under NumberOfPortsAvailableError, which SetConfiguration unregisters at the
        /// start of each call.
        /// </summary>
        private void AvailablePortsExceededErrorMessage(Node node, int numberOfFreePorts)
        {
            var errorMessage = string.Format(TextResources.Resources.LimitProductErrorMsg,
                TextResources.Resources.TaxonomyValueIdEthernetPorts,
                numberOfFreePorts);
            _modelErrorRegister.Register(node, null,
                NumberOfPortsAvailableError,
                errorMessage,
                ErrorTypes.Application | ErrorTypes.Error, this);
        }

        private void CheckAvailablePorts(Node node, int numberOfExtensions)
        {
            int numberOfFreePorts;
            if (!HasAvailablePorts(node, numberOfExtensions, out numberOfFreePorts))
            {
                AvailablePortsExceededErrorMessage(node, numberOfFreePorts);
            }
        }

        /// <summary>
        /// Applies one panel's result. It sets the technology flags on the panel and its
        /// extensions, then replaces the converter nodes under the elements interface with the
        /// products of the configuration, carrying user settings over by converter type. A null
        /// configuration clears the flags, checks the free Ethernet ports and removes all converter
        /// nodes.
        /// </summary>
        private void SetConfiguration(Node node, NetworkingConfiguration conf, SearchContext context)
        {
            _modelErrorRegister.Unregister(node, NumberOfPortsAvailableError);
            if (conf == null)
            {
                var extensions = NetworkingHelper.GetExtensions(node);
                CheckAvailablePorts(node, extensions.Count);
                node.PropertyBag.SetProperty(FireModelDefinitions.CanNetworkingProperty, false);
                node.PropertyBag.SetProperty(FireModelDefinitions.EthCopperNetworkingProperty, false);
                node.PropertyBag.SetProperty(FireModelDefinitions.EthFocNetworkingProperty, false);
                extensions.ForEach(lk =>
                {
                    lk.PropertyBag.SetProperty(FireModelDefinitions.EthCopperNetworkingProperty, false);
                    lk.PropertyBag.SetProperty(FireModelDefinitions.EthFocNetworkingProperty, false);
                });
            }
            else
            {
                // Exactly one of the three flags becomes true when conf.Technology is Can,
                // EthCopper or EthFoc; any other value sets all three to false.
                node.PropertyBag.SetProperty(FireModelDefinitions.CanNetworkingProperty, conf.Technology == NetworkingTechnology.Can);
                node.PropertyBag.SetProperty(FireModelDefinitions.EthCopperNetworkingProperty, conf.Technology == NetworkingTechnology.EthCopper);
                node.PropertyBag.SetProperty(FireModelDefinitions.EthFocNetworkingProperty, conf.Technology == NetworkingTechnology.EthFoc);

                conf.ExtensionTechnologies.ForEach(kv =>
                {
                    kv.Key.PropertyBag.SetProperty(FireModelDefinitions.CanNetworkingProperty, kv.Value == NetworkingTechnology.Can);
                    kv.Key.PropertyBag.SetProperty(FireModelDefinitions.EthCopperNetworkingProperty, kv.Value == NetworkingTechnology.EthCopper);
                    kv.Key.PropertyBag.SetProperty(FireModelDefinitions.EthFocNetworkingProperty, kv.Value == NetworkingTechnology.EthFoc);
                });
            }

            // Each device contributes its product and its children; the filter then keeps only
            // products listed in _networkingConverters.
            var productsToAdd = new List<ProductInfo>();

            conf?.Items.ForEach(item =>
            {
                if (item != null)
                {
                    productsToAdd.Add(item.Product);
                    productsToAdd.AddRange(item.Children);
                }
            });
            productsToAdd = productsToAdd.Where(p => _networkingConverters.Contains(p)).ToList();

            List<Node> prevElements;

            // try to reuse previous elements otherwise remove previous elements
            if (node.Connections.TryGetValue(_panelNetworkingElementsInterfaceId, out Connection connection) && connection.Nodes.Count > 0)
            {
                // Existing converter nodes are taken from the panel's elements connection. If that
                // connection is empty, the nodes this service created last time for the panel are
                // used instead.
                prevElements = connection.Nodes.ToList();
            }
            else
            {
                if (_elementsOfPreviousConfiguration.TryGetValue(node, out var lastNodes))
                {
                    prevElements = lastNodes;
                }
                else
                {
                    prevElements = new List<Node>();
                }
            }
            // All previous converter nodes are removed before the new ones are created, even where
            // the product is unchanged.
            prevElements.ForEach((n) => this._runtimeHelper.Remove(n, context));

            // connect new elements and try to find previous element of the same product type which it can take over the configuration
            var newElements = new List<Node>();
            productsToAdd.ForEach(prodInfo =>
            {
                // node.Connections is indexed directly here, so the panel must have the elements
                // interface, or the lookup throws.
                var newNode = this._runtimeHelper.CreateNewAndConnect(prodInfo, 1, node.Connections[_panelNetworkingElementsInterfaceId].InterfaceInfo, node, context);
                newElements.Add(newNode);
                // A removed node with the same converter attribute value passes its aux power
                // source and user-defined zone to the new node. It is then taken out of the list
                // so it passes them on only once. Example: with two old converters of one type and
                // one new converter of that type, only the first old one is copied.
                if (prevElements.Any(p =>
                    p.ProductInfo.Attributes.TryGet(this._networkingConverterAttributeId, out int val0)
                    && prodInfo.Attributes.TryGet(this._networkingConverterAttributeId, out int val1)
                    && val0 == val1))
                {
                    Node prevNode = prevElements.First(p => 
                    p.ProductInfo.Attributes.TryGet(this._networkingConverterAttributeId, out int val1) 
                    && prodInfo.Attributes.TryGet(this._networkingConverterAttributeId, out int val2) 
                    && val1 == val2);
                    prevElements.Remove(prevNode);
                    var auxPowerSource = prevNode.PropertyBag.GetProperty(FireModelDefinitions.AuxPowerSourceProperty);
                    newNode.PropertyBag.SetProperty(FireModelDefinitions.AuxPowerSourceProperty, auxPowerSource);
                    var zoneUserDefined = prevNode.PropertyBag.GetProperty(FireModelDefinitions.ZoneUserDefinedProperty);
                    newNode.PropertyBag.SetProperty(FireModelDefinitions.ZoneUserDefinedProperty, zoneUserDefined);
                }
            });

            // The map only changes when something was created, so a run that adds no converters
            // keeps the earlier list for the panel.
            if (newElements.Count > 0)
            {
                _elementsOfPreviousConfiguration[node] = newElements;
            }
            // Housing size is recalculated only for panels attached to a system.
            if (node.Connections.ContainsKey(_panelToSystemId))
            {
                ///Only if the node configuration is changed an calculation of housing size should be done.
                _runtime.AddToPipeline(_housingCalculator, node);
            }
        }

        /// <summary>
        /// sets networkMode and comment as editable if (1) the panel network technology is in automatic or if FOC is used AND 
        ///                                                   (2) there is a network
        /// sets the comment as editable if (1) and (2) and the mode is multi-mode
        /// </summary>
        /// <param name="currentNode"></param>
        private void EnableModeAndComment(Node currentNode = null)
        {
            // Root and, when given, the selected node are appended to all networking nodes, so the
            // selected node can appear twice.
            var networkingNodes = NetworkingHelper.GetAllNetworkingNodes(Root).AddToTail(Root);
            if (currentNode != null)
                networkingNodes = networkingNodes.AddToTail(currentNode).ToList();

            networkingNodes.ForEach(n =>
            {
                var technology = GetNetworkingTechnology(n);
                var mode = GetNetworkingMode(n);

                // Mode is editable for technology value 0 or EthFoc, and the comment additionally
                // needs MultiMode. Example: EthCopper disables both, while EthFoc with SingleMode
                // enables only the mode.
                bool modeEditable = technology == 0 || technology == NetworkingTechnology.EthFoc;
                bool commentEditable = modeEditable && mode == NetworkingMode.MultiMode;

                n.PropertyBag.EnableProperty(FireModelDefinitions.NetworkModeProperty, modeEditable);
                n.PropertyBag.EnableProperty(FireModelDefinitions.NetworkModeCommentProperty, commentEditable);
            });
            this._selector.Rebuild();
        }
        /// <summary>
        /// handles the error messages for
        /// 1) wrong set networkingTechnology based on set DistanceExtensions values
        /// 2) wrong set mode based on set DistanceExtensions values
        /// </summary>
        /// <param name="currentNode"></param>
        private void HandleErrors(Node currentNode = null)
        {
            // Unlike EnableModeAndComment, Root itself is not checked here unless it is the
            // selected node.
            var networkingNodes = NetworkingHelper.GetAllNetworkingNodes(Root);
            if (currentNode != null)
                networkingNodes = networkingNodes.AddToTail(currentNode).ToList();

            networkingNodes.ForEach(n =>
            {
                // Both distance errors are cleared first, so they reflect only the current values.
                this._modelErrorRegister.Unregister(n, DistanceTechnologyError);
                this._modelErrorRegister.Unregister(n, DistanceModeError);

                int networkingMainNodeValue;
                // Extensions (attribute value 2) read their own extension technology property, and
                // everything else reads the panel technology. Text that does not parse leaves
                // technology at its default value.
                var isExtensionNode = n.ProductInfo.Attributes.TryGet(this._networkingMainNodeAttributeId, out networkingMainNodeValue) && networkingMainNodeValue == NetworkingMainNodeExtensionValue;
                var distance = this.GetDistance(n);
                NetworkingTechnology technology;
                if (isExtensionNode)
                {
                    Enum.TryParse(n.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkExtensionTechnologyProperty), out technology);
                }
                else
                {
                    Enum.TryParse(n.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkTechnologyProperty), out technology);
                }
                NetworkingMode mode;
                Enum.TryParse(n.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkModeProperty), out mode);
                // The three technology checks exclude each other. Panels over the copper limit get
                // NetworkingDistanceError2, which also receives the CAN name, while extensions get
                // the shorter message.
                if (technology == NetworkingTechnology.EthCopper && distance > NetworkingHelper.DistanceMaxEthCopper && isExtensionNode)
                {
                    _modelErrorRegister.Register(n, FireModelDefinitions.NetworkExtensionTechnologyProperty,
                            DistanceTechnologyError, string.Format(TextResources.Resources.NetworkingDistanceError,
                                GetName(n), distance, NetworkingHelper.DistanceMaxEthCopper, TextResources.Resources.EthCopper, TextResources.Resources.NetworkingViewTitle, TextResources.Resources.NetworkTechnology, TextResources.Resources.EthFoc, TextResources.Resources.Automatic),
                            ErrorTypes.Application | ErrorTypes.Error, this);
                }
                else if (technology == NetworkingTechnology.EthCopper && distance > NetworkingHelper.DistanceMaxEthCopper && !isExtensionNode)
                {
                    _modelErrorRegister.Register(n, FireModelDefinitions.NetworkTechnologyProperty,
                            DistanceTechnologyError, string.Format(TextResources.Resources.NetworkingDistanceError2,
                                GetName(n), distance, NetworkingHelper.DistanceMaxEthCopper, TextResources.Resources.EthCopper, TextResources.Resources.NetworkingViewTitle, TextResources.Resources.NetworkTechnology, TextResources.Resources.Can, TextResources.Resources.EthFoc, TextResources.Resources.Automatic),
                            ErrorTypes.Application | ErrorTypes.Error, this);
                }
                else if (technology == NetworkingTechnology.Can && distance > NetworkingHelper.DistanceMaxCan)
                {
                    _modelErrorRegister.Register(n, FireModelDefinitions.NetworkTechnologyProperty,
                            DistanceTechnologyError, string.Format(TextResources.Resources.NetworkingDistanceError,
                                GetName(n), distance, NetworkingHelper.DistanceMaxCan, TextResources.Resources.Can, TextResources.Resources.NetworkingViewTitle, TextResources.Resources.NetworkTechnology, TextResources.Resources.EthFoc, TextResources.Resources.Automatic),
                            ErrorTypes.Application | ErrorTypes.Error, this);
                }
                // The mode check is independent of the technology checks, so one node can carry
                // both errors.
                if (mode == NetworkingMode.MultiMode && distance > NetworkingHelper.DistanceMaxMultiMode)
                {
                    _modelErrorRegister.Register(n, FireModelDefinitions.NetworkModeProperty,
                            DistanceModeError, string.Format(TextResources.Resources.NetworkingDistanceError,
                                GetName(n), distance, NetworkingHelper.DistanceMaxMultiMode, TextResources.Resources.MultiMode, TextResources.Resources.NetworkingViewTitle, TextResources.Resources.NetworkMode, TextResources.Resources.SingleMode, TextResources.Resources.Automatic),
                            ErrorTypes.Application | ErrorTypes.Error, this);
                    n.PropertyBag.EnableProperty(FireModelDefinitions.NetworkModeProperty, true); //if error is shown, property should be able to fix
                }
            });
        }

        /// <summary>
        /// Falls back to a composed name when GivenName is blank: the given name of the panel, a
        /// comma, then the product name by aspect. Example: a panel named North with category Panel
        /// gives "North, Panel"; an unnamed panel gives only the category name.
        /// </summary>
        private string GetName(Node node)
        {
            //Fill the warning message with products given name in case the panel is not assigned yet
            var nodeName = node.PropertyBag.GetProperty<string>("GivenName");
            if (string.IsNullOrWhiteSpace(nodeName))
            {
                var modelHelper = node.RuntimeContext.Helper;
                var categoryName = "";
                int categoryId = modelHelper.GetAttributeId("ProductGroup");
                var graphName = modelHelper.GetParent(node);
                int productGroup;

                //ZAA switched nodes are not prepared ==> handled differently
                if (node.ProductInfo.Attributes.TryGet(categoryId, out productGroup) && productGroup == NetworkingHelper.RemoteKeypadGroup)
                {
                    // Remote keypad nodes are named by device type, and their direct parent is
                    // taken as the panel.
                    categoryName = this._productNameHandler.GetNameByAspects(node, new[] { "DeviceType" });
                }
                else
                {
                    //normal panels and COM-ext.
                    categoryName = this._productNameHandler.GetNameByAspects(node, new[] { "Category" });
                    // For other nodes, the panel is two levels up, so the parent is followed once
                    // more.
                    graphName = modelHelper.GetParent(graphName);
                }
                var panelName = graphName.PropertyBag.GetProperty<string>("GivenName");
                nodeName = (string.IsNullOrEmpty(panelName) ? "" : panelName + ", ") + categoryName;
            }
            return nodeName;
        }
        #endregion

        /// <summary>
        /// The transaction marks this write, so PropertyChanged does not propagate the copied root
        /// value back out.
        /// </summary>
        private void SynchronizeNewNode(Node node, string property)
        {
            using (this._runtime.StartTransaction(SynchronizeTechnologyOrModeTransaction))
            {
                var newValue = this.Root.PropertyBag.GetProperty(property);
                node.PropertyBag.SetProperty(property, newValue);
            }
        }

        #region Network mode

        /// <summary>
        /// Clears the previous change info on Root, then writes the mode to Root and to every child
        /// with an integer networking main node attribute, extensions included.
        /// </summary>
        private void PropagateNewMode(string newMode)
        {
            _modelErrorRegister.Unregister(this.Root, FireModelDefinitions.NetworkModeProperty);
            this._helper.GetChildren(Root).Where(p => p.ProductInfo.Attributes.ContainsInt(this._networkingMainNodeAttributeId)).AddToTail(this.Root).ForEach(p =>
            {
                p.PropertyBag.SetProperty(FireModelDefinitions.NetworkModeProperty, newMode);
            });
        }

        /// <summary>
        /// Registered on Root with the property name as key, which PropagateNewMode unregisters
        /// just before, so only the latest info remains.
        /// </summary>
        private void ShowInfoChangeMode(string newMode)
        {
            // The mode string is used as a resource name to get its localized text.
            var newModeR = TextResources.Resources.ResourceManager.GetString(newMode);
            _modelErrorRegister.Register(this.Root,
                null, FireModelDefinitions.NetworkModeProperty, string.Format(TextResources.Resources.NetworkingPropertyChangedAll,
                TextResources.Resources.NetworkMode, newModeR), ErrorTypes.Application | ErrorTypes.Informational, this);
        }
        #endregion

        /// <summary>
        /// Works like PropagateNewMode but is limited to main nodes (value 1) and Root, so
        /// extensions keep their own extension technology.
        /// </summary>
        private void PropagateNewTechnology(string newTechnology)
        {
            _modelErrorRegister.Unregister(this.Root, FireModelDefinitions.NetworkTechnologyProperty);
            this._helper.GetChildren(Root).Where(p =>
            {
                int networkingMainNodeValue;
                var hasAttribute = p.ProductInfo.Attributes.TryGet(this._networkingMainNodeAttributeId,
                    out networkingMainNodeValue);
                return hasAttribute && networkingMainNodeValue == NetworkingMainNodeMainValue;
            }).AddToTail(Root).ForEach(p =>
            {
                p.PropertyBag.SetProperty(FireModelDefinitions.NetworkTechnologyProperty, newTechnology);
            });
        }

        private void ShowInfoChangeTechnology(string newTechnology)
        {
            var newTechnologyR = TextResources.Resources.ResourceManager.GetString(newTechnology);
            this._modelErrorRegister.Register(this.Root,
                null, FireModelDefinitions.NetworkTechnologyProperty, string.Format(TextResources.Resources.NetworkingPropertyChangedPanels, TextResources.Resources.NetworkTechnology, newTechnologyR), ErrorTypes.Application | ErrorTypes.Informational, this);
        }

        #region Tools
        /// <summary>
        /// Returns only the main networking nodes (based on FireModelDefinitions.NetworkingMainNodeMainValue).
        /// Is the networking nore that are displayed in the table of the networkingView by this class.
        /// </summary>
        /// <returns></returns>
        private List<Node> GetConfiguredNetworkingMainNodes()
        {
            // Main nodes are direct children of the root with attribute value 1. This list is both
            // what the view shows and the ring order CalculateInternal uses.
            return this._helper.GetChildren(this.Root).Where(node =>
            {
                int nodeValue;
                return node.ProductInfo.Attributes.TryGet(this._networkingMainNodeAttributeId,
                    out nodeValue) &&
                       nodeValue == NetworkingMainNodeMainValue;
            }).ToList();
        }

        /// <summary>
        /// Does nothing until Items has been read; after that, it replaces the list contents when
        /// forced or while the view is active.
        /// </summary>
        private void RefreshItems(List<Node> networkingNodes, bool force = true)
        {
            if (this._items != null)
            { // only the NetworkingView just one instance of this class is created and it has one instance. For safety it 'item' is null,
                if (force || this._active)
                { // on start up if runtime is called only the item are refreshed. 
                  // The other calculations are done if the view is made visible .
                    this._items.Clear();
                    networkingNodes.ForEach(n => this._items.Add(n));
                }
            }
        }

        /// <summary>
        /// The default interface value has neither a Parent nor a MaxDistance, so this check tells
        /// a found port from a FirstOrDefault miss.
        /// </summary>
        private bool IsInitialized(NetworkingInterface netInterface)
        {
            return netInterface.Parent != null || netInterface.MaxDistance != 0;
        }
        #endregion

        #region Calculate configurations

        /// <summary>
        /// The panel type connection takes precedence over the panel's own product: its first
        /// connected node is used, or the interface's first allowed product when none is connected.
        /// The product must have been cached at construction, or the dictionary indexers throw. A
        /// new list is returned, but it holds the shared configuration objects.
        /// </summary>
        private List<NetworkingConfiguration> ProductConfigurations(Node node)
        {
            var product = node.ProductInfo;
            Connection panelType;
            if (node.Connections.TryGetValue(_panelTypeToPanelId, out panelType))
            {
                product = panelType.Nodes.Any() ? panelType.Nodes.First().ProductInfo : panelType.InterfaceInfo.Products.First();
            }

            NetworkingPanelPorts networkingPanelPorts = this._productsPortsCache[product];
            return this._configs[networkingPanelPorts].ToList();
        }

        /// <summary>
        /// Runs once at construction; the work grows with ports and converters but is bounded by
        /// the Ethernet output limit in RemoveExcess.
        /// </summary>
        private Dictionary<NetworkingPanelPorts, List<NetworkingConfiguration>> GetAllPossibleConfigurations()
        {
            // Save the panels which has equal ports amount for being able to calculate
            // the configurations only one time for the panels with same ports.
            Dictionary<NetworkingPanelPorts, List<NetworkingConfiguration>> dictionary = new Dictionary<NetworkingPanelPorts, List<NetworkingConfiguration>>();

            foreach (NetworkingPanelPorts ports in this.GetUniquePorts())
            {
                var networkingConfigurations = this.GenerateCombinationsForPorts(ports);
                dictionary[ports] = networkingConfigurations;
            }

            return dictionary;
        }

        private List<NetworkingPanelPorts> GetUniquePorts()
        {
            // GetNodePorts caches every product before the filter, so products without ports are
            // cached too but get no configuration list.
            return this.GetNetworkingNodesWithPorts().Select(this.GetNodePorts).Where(NetworkingHelper.PanelHasPorts).Distinct().ToList();
        }

        private NetworkingPanelPorts GetNodePorts(ProductInfo product)
        {
            var nodeOutputs = this.GetOutputsOfNetworkingNode(product);
            // Counts ports per technology. Each distance comes from the first port of that
            // technology and is 0 when there is none.
            NetworkingPanelPorts networkingPanelPorts = new NetworkingPanelPorts
            {
                CanPorts = nodeOutputs.Count(o => o.Technology == NetworkingTechnology.Can),
                CanDistance = nodeOutputs.FirstOrDefault(o => o.Technology == NetworkingTechnology.Can).MaxDistance,
                EthCopperPorts = nodeOutputs.Count(o => o.Technology == NetworkingTechnology.EthCopper),
                EthCopperDistance = nodeOutputs.FirstOrDefault(o => o.Technology == NetworkingTechnology.EthCopper).MaxDistance,
                EthFocPorts = nodeOutputs.Count(o => o.Technology == NetworkingTechnology.EthFoc),
                EthFocDistance = nodeOutputs.FirstOrDefault(o => o.Technology == NetworkingTechnology.EthFoc).MaxDistance,
            };


            // Filling the cache here is what lets ProductConfigurations map a panel product to its
            // layout later.
            this.AddToCache(networkingPanelPorts, product);
            return networkingPanelPorts;
        }

        private void AddToCache(NetworkingPanelPorts panelPorts, ProductInfo product)
        {
            _productsPortsCache[product] = panelPorts;
        }
        /// <summary>
        /// Sorted cheapest first, which GetBestConfiguration relies on when it takes the first
        /// match.
        /// </summary>
        private List<NetworkingConfiguration> GenerateCombinationsForPorts(NetworkingPanelPorts panelPorts)
        {
            var interfaces = this.NetworkingPortsToNetworkingInterfaces(panelPorts);
            return this.GenerateConfigurationsForInterfaces(interfaces).OrderBy(d => d.Price).ToList();
        }

        /// <summary>
        /// Builds the cross product of choices: each panel port gets one device from its compatible
        /// list, where index 0 is the direct use of the port. Example: two ports with 3 choices
        /// each give 9 lists before pruning. The query stays lazy until the caller's ToList.
        /// </summary>
        private IEnumerable<NetworkingConfiguration> GenerateConfigurationsForInterfaces(List<NetworkingInterface> interfaces)
        {
            IEnumerable<List<NetworkingDevice>> devices = null;
            interfaces.ForEach(networkingInterface =>
            {
                var converters = AllPossibleConvertersOfInterface(networkingInterface);
                if (devices == null)
                {
                    // The first port seeds single-device lists, which are not pruned until the
                    // second port is added.
                    devices = converters.Select(t => new List<NetworkingDevice> { t });
                    return;
                }

                devices = devices.SelectMany(c1 => converters, (c1, c2) =>
                  {
                      return c1.Select(n => n).AddToTail(c2).ToList();
                  });
                // Pruning after every step keeps the product small: lists with more than
                // MaxNumberOfEthOutputsToCalculate Ethernet outputs, or with incompatible device
                // modes, are dropped.
                devices = this.RemoveExcess(devices);
            });

            return devices.Select(this.DevicesToConfiguration);
        }

        private NetworkingConfiguration DevicesToConfiguration(List<NetworkingDevice> devices)
        {
            // Mode is the first device mode that is not Automatic, else Automatic. Price is the
            // sum over devices, with null devices counted as 0. Example: prices 0, 120 and 80 give
            // 200.
            return new NetworkingConfiguration
            {
                Items = devices,
                Mode = devices.FirstOrDefault(dev => dev != null && dev.Mode != NetworkingMode.Automatic)?.Mode ??
                       NetworkingMode.Automatic,
                Price = devices.Sum(dev => dev?.Price ?? 0),
            };
        }
        private List<NetworkingDevice> AllPossibleConvertersOfInterface(NetworkingInterface networkingInterface)
        {
            // A converter qualifies when any one of its inputs matches the port's technology and
            // mode.
            var converters = this._combinedNetworkingConverters.Where(converter => this.CanConnectConverterToInterface(networkingInterface, converter)).ToList();

            // First element of list is always the base converter in the networking panel => join directly to the port technology
            converters.Insert(0, new NetworkingDevice
            {
                Inputs = new List<NetworkingInterface> { networkingInterface },
                Outputs = new List<NetworkingInterface> { networkingInterface },
                Price = 0,
                Product = networkingInterface.Parent,
                Mode = NetworkingMode.Automatic
            });

            return converters;
        }
        /// <summary>
        /// Compatibility is decided by NetworkingHelper.IsCompatible for both technology and mode.
        /// </summary>
        private bool CanConnectConverterToInterface(NetworkingInterface networkingInterface, NetworkingDevice device)
        {
            return device.Inputs.Any(input => NetworkingHelper.IsCompatible(networkingInterface.Technology, input.Technology) &&
                                 NetworkingHelper.IsCompatible(networkingInterface.Mode, input.Mode));
        }

        /// <summary>
        /// Creates one interface per port: CAN first, then copper, then FOC, all in Automatic mode
        /// and without a Parent. This order fixes the device order inside each configuration.
        /// </summary>
        private List<NetworkingInterface> NetworkingPortsToNetworkingInterfaces(NetworkingPanelPorts mainPanelPorts)
        {
            var interfaces = new List<NetworkingInterface>();

            for (int i = 0; i < mainPanelPorts.CanPorts; i++)
            {
                interfaces.Add(new NetworkingInterface
                {
                    Technology = NetworkingTechnology.Can,
                    Mode = NetworkingMode.Automatic,
                    MaxDistance = mainPanelPorts.CanDistance,
                });
            }
            for (int i = 0; i < mainPanelPorts.EthCopperPorts; i++)
            {
                interfaces.Add(new NetworkingInterface
                {
                    Technology = NetworkingTechnology.EthCopper,
                    Mode = NetworkingMode.Automatic,
                    MaxDistance = mainPanelPorts.EthCopperDistance,
                });
            }
            for (int i = 0; i < mainPanelPorts.EthFocPorts; i++)
            {
                interfaces.Add(new NetworkingInterface
                {
                    Technology = NetworkingTechnology.EthFoc,
                    Mode = NetworkingMode.Automatic,
                    MaxDistance = mainPanelPorts.EthFocDistance,
                });
            }

            return interfaces;
        }
        private IEnumerable<List<NetworkingDevice>> RemoveExcess(IEnumerable<List<NetworkingDevice>> configs)
        {
            // Example: devices with 2 and 3 Ethernet outputs sum to 5, above the limit of 4, so
            // the list is dropped. The mode test compares every pair of devices, skipping nulls.
            return configs.Where(config =>
                this.SumOfEthOutputs(config) <= MaxNumberOfEthOutputsToCalculate &&
                config.All(c1 => config.All(c2 => c2 == null || c1 == null || NetworkingHelper.IsCompatible(c1.Mode, c2.Mode))));
        }

        private int SumOfEthOutputs(List<NetworkingDevice> config)
        {
            // Copper and FOC outputs both count; CAN outputs and null devices add nothing.
            return config.Sum(device => device?.Outputs.Count(output =>
                    output.Technology == NetworkingTechnology.EthCopper || output.Technology == NetworkingTechnology.EthFoc) ?? 0);
        }

        /// <summary>
        /// Reads an attribute of the form count/distance and returns that many interfaces, with the
        /// given technology and mode and the product as Parent. Example: "2/100" yields two
        /// interfaces with MaxDistance 100. A missing or blank attribute yields an empty list, and
        /// text that does not split into two integers throws.
        /// </summary>
        private List<NetworkingInterface> GetNetworkingInterfaceOfType(ProductInfo product, int attributeId, NetworkingTechnology technology, NetworkingMode mode = NetworkingMode.Automatic)
        {
            var retVal = new List<NetworkingInterface>();
            string value;

            if (product.Attributes.TryGet(attributeId, out value) && !string.IsNullOrWhiteSpace(value))
            {
                var values = value.Split('/');
                int numberOf = int.Parse(values[0].Trim());
                int maxDistanceInMeter = int.Parse(values[1].Trim());

                for (int i = 0; i < numberOf; i++)
                {
                    retVal.Add(new NetworkingInterface
                    {
                        MaxDistance = maxDistanceInMeter,
                        Technology = technology,
                        Mode = mode,
                        Parent = product
                    });
                }
            }
            return retVal;
        }

        private List<NetworkingDevice> GetCombinedNetworkingConverters()
        {
            var baseConverters = this.GenerateBaseNetworkingConverters();
            // The combined list holds the same base devices in a new list, sorted by price.
            return GenerateCombinedNetworkingConverters(baseConverters).OrderBy(d => d.Price).ToList();
        }

        private List<NetworkingDevice> GenerateBaseNetworkingConverters()
        {
            return this._networkingConverters.Select(this.ConvertProductToNetworkingDevice).ToList();
        }

        /// <summary>
        /// The FOC mode attribute applies to every input and output of the device. CAN and RJ45 are
        /// the only inputs read, while the outputs also include FOC.
        /// </summary>
        private NetworkingDevice ConvertProductToNetworkingDevice(ProductInfo product)
        {
            var productMode = this.GetFocModeAttribute(product);

            var inputs = new List<NetworkingInterface>();
            inputs.AddRange(GetNetworkingInterfaceOfType(product, this._canInputsAttributeId,
                NetworkingTechnology.Can, productMode));
            inputs.AddRange(GetNetworkingInterfaceOfType(product, this._rj45InputsAttributeId,
                NetworkingTechnology.EthCopper, productMode));

            var outputs = new List<NetworkingInterface>();
            outputs.AddRange(GetNetworkingInterfaceOfType(product, this._canOutputsAttributeId,
                NetworkingTechnology.Can, productMode));
            outputs.AddRange(GetNetworkingInterfaceOfType(product, this._rj45OutputsAttributeId,
                NetworkingTechnology.EthCopper, productMode));
            outputs.AddRange(GetNetworkingInterfaceOfType(product, this._focOutputsAttributeId,
                NetworkingTechnology.EthFoc, productMode));

            return new NetworkingDevice
            {
                Inputs = inputs,
                Outputs = outputs,
                Product = product,
                Price = product.Model.Price,
                Mode = productMode,
            };
        }

        /// <summary>
        /// Panel outputs keep the Automatic mode and are listed CAN, then copper, then FOC.
        /// </summary>
        private List<NetworkingInterface> GetOutputsOfNetworkingNode(ProductInfo networkingNode)
        {
            var retVal = new List<NetworkingInterface>();

            retVal.AddRange(GetNetworkingInterfaceOfType(networkingNode, this._canOutputsAttributeId,
                NetworkingTechnology.Can));
            retVal.AddRange(GetNetworkingInterfaceOfType(networkingNode, _rj45OutputsAttributeId,
                NetworkingTechnology.EthCopper));
            retVal.AddRange(GetNetworkingInterfaceOfType(networkingNode, _focOutputsAttributeId,
                NetworkingTechnology.EthFoc));

            return retVal;
        }

        private NetworkingMode GetFocModeAttribute(ProductInfo product)
        {
            int value;
            // Accepts the attribute only when it is a defined NetworkingMode value; anything else
            // counts as Automatic.
            return product.Attributes.TryGet(this._focModeAttributeId, out value) && Enum.IsDefined(typeof(NetworkingMode), value)
                    ? (NetworkingMode)value
                    : NetworkingMode.Automatic;
        }

        private static List<NetworkingDevice> GenerateCombinedNetworkingConverters(
            List<NetworkingDevice> baseConverters)
        {
            return new List<NetworkingDevice>(baseConverters);
        }

        /// <summary>
        /// Any product that has an integer converter attribute counts as a converter, whatever its
        /// value.
        /// </summary>
        private List<ProductInfo> GetNetworkingConverters()
        {
            return _helper.AllProducts.Where(s => s.Attributes.ContainsInt(this._networkingConverterAttributeId)).ToList();
        }

        /// <summary>
        /// Panels (value 1) and panel types (value 3) both provide port layouts; extensions (value
        /// 2) do not.
        /// </summary>
        private List<ProductInfo> GetNetworkingNodesWithPorts()
        {
            return _helper.AllProducts.Where(s =>
            {
                int nodeValue;
                return s.Attributes.TryGet(this._networkingMainNodeAttributeId, out nodeValue) &&
                       (nodeValue == NetworkingMainNodeMainValue || nodeValue == NetworkingMainNodePanelTypeValue);
            }).ToList();
        }

        /// <summary>
        /// True for a node that has the panel interface link and whose ProductGroup attribute
        /// equals group.
        /// </summary>
        private bool IsPanelInterfaceOfGroup(Node node, int group)
        {
            int groupValue;
            return node.Connections.ContainsKey(_panelInterfaceToPanelInterfaceId) &&
                   node.ProductInfo.Attributes.TryGet(this._helper.GetAttributeId("ProductGroup"), out groupValue) &&
                   groupValue == group;
        }

        /// <summary>
        /// Sets NetworkingModeProperty on each panel and on the system, then refreshes the
        /// per-panel errors and the node count. A panel is networked when the system has more than
        /// one panel or the panel has a remote keypad interface, except for LoopFirePanel types.
        /// Example: a single panel with a keypad gets true, and in a two-panel system a loop panel
        /// gets false.
        /// </summary>
        private void UpdatePanels(Node system)
        {
            var panels = system.Connections[this._panelToSystemId].Nodes;
            var networkableNodes = panels.Where(PanelHelper.IsNetworkablePanel);
            var networking = panels.Count > 1;

            panels.ForEach(s =>
            {
                var keyPad = NetworkingHelper.GetAllPanelInterfaces(s, NetworkingHelper.RemoteKeypadGroup);
                var networkModeOfPanel = (networking || keyPad.Count > 0) && !s.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel");
                SetNetworking(s, networkModeOfPanel);
            });

            // if system has no networkable panels => no networking
            this.SetNetworking(system, networkableNodes.Any());
            // These errors depend only on the panel count, not on the keypad rule above.
            panels.ForEach(panel => this.BasicNetworkingErrorHandling(panel, networking));
            this.UpdateNetworkingSystem(system);
        }

        /// <summary>
        /// Clears this service's error on the panel. In a system with several panels, it flags any
        /// panel that PanelHelper does not consider networkable, highlighting either the panel type
        /// or the license property.
        /// </summary>
        private void BasicNetworkingErrorHandling(Node panel, bool networking)
        {
            this._modelErrorRegister.Unregister(panel, "NetworkingService");
            if (networking && !PanelHelper.IsNetworkablePanel(panel))
            {
                string panelTypeName;
                string panelTypeLevel;
                string propertyToHighlight;

                //Loop panels error message handling
                if (panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty) == "LoopFirePanel")
                {
                    panelTypeName = this._localizationService.GetValue("LoopFirePanel");
                    panelTypeLevel = this._localizationService.GetValue("ModularFirePanel");
                    propertyToHighlight = FireModelDefinitions.PanelTypeProperty;
                }
                //Premium-only AVENAR error message handling
                else
                {
                    var panelTypeNameAvenar = _localizationService.GetValue("AvenarCompactFirePanel");
                    panelTypeName = string.Join(", ", panelTypeNameAvenar, TextResources.Resources.Standard);
                    panelTypeLevel = string.Join(", ", panelTypeNameAvenar, TextResources.Resources.Premium);
                    propertyToHighlight = FireModelDefinitions.PremiumLicenseProperty;
                }

                var errorText = string.Format(TextResources.Resources.NoNetworkingForLoopPanel, panelTypeName, panelTypeLevel);

                // Registered without an owner, unlike the other errors of this service.
                this._modelErrorRegister.Register(panel, propertyToHighlight, "NetworkingService", errorText, ErrorTypes.Application | ErrorTypes.Error, null);
            }
        }

        private void UpdateNetworkingSystem(Node system)
        {
            // Sums Count over the system's children with network node attribute 1. Example: two
            // such nodes with Count 3 and 2 give 5.
            var networkingNodesCount = this._helper.GetChildren(system).Where(n =>
            {
                int nodeValue;
                return n.ProductInfo.Attributes.TryGet(this._networkNodeAttributeId, out nodeValue) &&
                       nodeValue == 1;
            }).Sum(n => n.Count);
            system.PropertyBag.SetProperty(FireModelDefinitions.NetworkingNodesCountProperty, networkingNodesCount);
            // The comparison decides whether RegisterOrNot registers the limit error on the
            // system.
            this._modelErrorRegister.RegisterOrNot( networkingNodesCount > NetworkingHelper.MaxNumberOfNetworkingNodes, system,
                null, "NetworkingService",
                () => string.Format(TextResources.Resources.NetworkingMaxValue, NetworkingHelper.MaxNumberOfNetworkingNodes,
                    TextResources.Resources.ModularFirePanel));
        }

        private void SetNetworking(Node node, bool val)
        {
            node.PropertyBag.SetProperty(FireModelDefinitions.NetworkingModeProperty, val);
        }

        /// <summary>
        /// Raises the floors to the port's technology and mode when those are higher, so they never
        /// go down during a run.
        /// </summary>
        private void UpdateLowestTechnologyAndMode(NetworkingInterface output)
        {
            if (output.Technology > this._lowestNetworkingTechnology)
            {
                this._lowestNetworkingTechnology = output.Technology;
            }
            if (output.Mode > this._lowestNetworkingMode)
            {
                this._lowestNetworkingMode = output.Mode;
            }
        }

        /// <summary>
        /// Resets the floors to the root's technology and mode at the start of each run.
        /// </summary>
        private void InitLowestTechnologyAndMode()
        {
            var techRoot = this.GetNetworkingTechnology(this.Root);
            this._lowestNetworkingTechnology = techRoot;

            var modeRoot = this.GetNetworkingMode(this.Root);
            this._lowestNetworkingMode = modeRoot;
        }

        /// <summary>
        /// A null configuration, or one below either floor, is recomputed in the second pass.
        /// </summary>
        private bool IsInvalidConfig(NetworkingConfiguration conf)
        {
            return conf == null || conf.Mode < this._lowestNetworkingMode || conf.Technology < this._lowestNetworkingTechnology;
        }
        /// <summary>
        /// If NetworkingHelper finds CAN possible within its CAN distance, the error on Root asks
        /// for CAN. Otherwise, every VA node after the first gets an error asking to remove it.
        /// </summary>
        private void RegisterLimitVaError(List<Node> networkingNodes)
        {
            if (NetworkingHelper.TechnologyIsPossible(networkingNodes, NetworkingHelper.DistanceMaxCan))
            {
                string msgPanel = string.Format(TextResources.Resources.NetworkingMaxVASelectCAN, TextResources.Resources.NetworkTechnology, TextResources.Resources.NetworkingViewTitle, TextResources.Resources.Can);
                this._modelErrorRegister.Register(this.Root,
                    FireModelDefinitions.NetworkTechnologyProperty, LimitVaError,
                    msgPanel,
                    ErrorTypes.Application | ErrorTypes.Error, this);
            }
            else
            {
                var msg = string.Format(TextResources.Resources.NetworkingMaxVARemove, TextResources.Resources.NetworkTechnology, TextResources.Resources.NetworkingViewTitle, NetworkingHelper.DistanceMaxCan);
                this.GetVANodes().Skip(1).ForEach(licenseKey => this._modelErrorRegister.Register(licenseKey,
                    FireModelDefinitions.NetworkTechnologyProperty, LimitVaError,
                    msg,
                    ErrorTypes.Application | ErrorTypes.Error, this));
            }
        }

        private void UnRegisterAllLimitVaErrors()
        {
            this._modelErrorRegister.Unregister(Root, LimitVaError);
            this.GetVANodes().ForEach(lk => _modelErrorRegister.Unregister(lk, LimitVaError));
        }

        private IEnumerable<Node> GetVANodes()
        {
            // Collects the nodes on the voice alarm extensions interface of the nodes returned by
            // GetChildren(Root, 1), after skipping the first of them.
            return this._helper.GetChildren(this.Root, 1).Skip(1).SelectMany(p =>
            {
                if (p.Connections.TryGetValue(this._vaExtensionsInterfaceId, out var licenceKey))
                    return licenceKey.Nodes;
                return Enumerable.Empty<Node>();
            });
        }

        /// <summary>
        /// Extensions keep their distance in a different property from panels.
        /// </summary>
        private int GetDistance(Node node)
        {
            return NetworkingHelper.IsExtension(node, this._networkingMainNodeAttributeId)
                    ? node.PropertyBag.GetProperty<int>(FireModelDefinitions.DistanceExtensionProperty)
                    : node.PropertyBag.GetProperty<int>(FireModelDefinitions.DistanceNodeProperty);
        }

        /// <summary>
        /// An empty or unknown mode string reads as Automatic.
        /// </summary>
        private NetworkingMode GetNetworkingMode(Node node)
        {
            return Enum.TryParse(node.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkModeProperty), out NetworkingMode mode)
                    ? mode
                    : NetworkingMode.Automatic;
        }

        /// <summary>
        /// Extensions read NetworkExtensionTechnologyProperty and other nodes read
        /// NetworkTechnologyProperty; text that does not parse reads as Automatic.
        /// </summary>
        private NetworkingTechnology GetNetworkingTechnology(Node node)
        {
            return Enum.TryParse(NetworkingHelper.IsExtension(node, this._networkingMainNodeAttributeId)
                    ? node.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkExtensionTechnologyProperty)
                    : node.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkTechnologyProperty), out NetworkingTechnology technology)
                    ? technology
                    : NetworkingTechnology.Automatic;
        }
        #endregion

        #region fields

        private readonly IRuntime _runtime;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelHelper _helper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly ISelector _selector;
        private readonly IProductNameHander _productNameHandler;
        private readonly ILocalizationService _localizationService;
        private readonly HousingCalculator _housingCalculator;

        private readonly int _panelToSystemId;
        private readonly int _panelTypeToPanelId;
        private readonly int _networkNodeAttributeId;
        private readonly int _networkingMainNodeAttributeId;
        private readonly int _canInputsAttributeId;
        private readonly int _rj45InputsAttributeId;
        private readonly int _canOutputsAttributeId;
        private readonly int _rj45OutputsAttributeId;
        private readonly int _focOutputsAttributeId;
        private readonly int _focModeAttributeId;
        private readonly int _networkingConverterAttributeId;
        private readonly int _panelNetworkingElementsInterfaceId;
        private readonly int _panelInterfaceToPanelInterfaceId;
        private readonly int _networkingExtensionsInterfaceId;
        private readonly int _vaExtensionsInterfaceId;
        private readonly int _remoteServicesInterfaceId;
        private ObservableCollection<Node> _items;
        /// <summary>
        /// Converter nodes created for each panel by SetConfiguration; used as the previous
        /// elements when the panel's elements connection is empty.
        /// </summary>
        private readonly Dictionary<Node, List<Node>> _elementsOfPreviousConfiguration = new Dictionary<Node, List<Node>>();
        /// <summary>
        /// Price-sorted configurations for each port layout, built once at construction and shared
        /// by all panels with that layout.
        /// </summary>
        private readonly Dictionary<NetworkingPanelPorts, List<NetworkingConfiguration>> _configs;
        /// <summary>
        /// Maps each product with networking main node value 1 or 3 to its port layout;
        /// ProductConfigurations looks panels up here.
        /// </summary>
        private readonly Dictionary<ProductInfo, NetworkingPanelPorts> _productsPortsCache;
        /// <summary>
        /// Products with the converter attribute; SetConfiguration only creates nodes for these.
        /// </summary>
        private readonly List<ProductInfo> _networkingConverters;
        /// <summary>
        /// Devices built from the converter products, sorted by price;
        /// AllPossibleConvertersOfInterface picks from this list.
        /// </summary>
        private readonly List<NetworkingDevice> _combinedNetworkingConverters;
        /// <summary>
        /// Floors for the current run: reset by InitLowestTechnologyAndMode and raised by
        /// UpdateLowestTechnologyAndMode.
        /// </summary>
        private NetworkingMode _lowestNetworkingMode;
        private NetworkingTechnology _lowestNetworkingTechnology;
        private const string LimitVaError = "NetworkingServiceVaLimit";
        private const string CanRemoteServicesError = "CanRemoteServicesError";

        private const string NumberOfPortsAvailableError = "NumberOfPortsAvailableError";
        private bool _active;
        /// <summary>
        /// Upper bound on Ethernet outputs in one combination, which keeps the configuration search
        /// small.
        /// </summary>
        private const int MaxNumberOfEthOutputsToCalculate = 4;
        public const string DistanceTechnologyError = "NetworkingServiceDistanceTechnologyError";
        public const string DistanceModeError = "NetworkingServiceDistanceModeError";
        /// <summary>
        /// Values of the networking main node attribute: 1 marks main panels, 2 the nodes
        /// HandleErrors treats as extensions, and 3 panel type products.
        /// </summary>
        private const int NetworkingMainNodeMainValue = 1;
        private const int NetworkingMainNodeExtensionValue = 2;
        private const int NetworkingMainNodePanelTypeValue = 3;
        /// <summary>
        /// Ports a panel gives up to an Ethernet ring, subtracted in HasAvailablePorts.
        /// </summary>
        private const int NumberOfPortsUsedInNetworking = 2;
        private const int PortsNotDefinedInProduct = 0;
        #endregion
    }
}
