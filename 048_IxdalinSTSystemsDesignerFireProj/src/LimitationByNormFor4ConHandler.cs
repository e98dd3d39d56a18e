/*
 * Applies the "Vde0833_4con" rule to devices that expose the 4CON has-lines interface by flagging
 * the clients on the device's second line and registering or clearing model errors. The
 * constructor subscribes to connection, property and undo changes. The connection and property
 * handlers do no rebuilding themselves: they work out the affected device node and add it to the
 * runtime pipeline, which later calls Calculate and so Rebuild. The undo handler does not queue
 * anything; it sets norm registrations directly from old or new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Class LimitationByNormFor4ConHandler.
    /// </summary>
    public class LimitationByNormFor4ConHandler : IRuntimeChangeConnectionObserver, IRuntimeService, IRuntimeChangePropertyObserver, IPipelineCalculator, IRuntimeChangeUndoObserver
    {
        #region Fields

        /// <summary>
        /// Position 1 in the device's has-lines connection is taken as the second line, so a
        /// connection holding fewer than two nodes has no second line to check.
        /// </summary>
        private const int IndexOfSecondLine4Con = 1;
        /// <summary>
        /// Key under which the both-lines warning is registered and later unregistered; Unregister
        /// must use the same key to remove it.
        /// </summary>
        private const string ProductsOnBothLinesWarning = "ProductsOnBothLines";
        private readonly IRuntimeContext _runtimeContext;

        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _helper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;
        private readonly IValidationNormsService _validationNormsService;

        /// <summary>
        /// Both interface ids are looked up by name once, in the constructor, and are then compared
        /// against incoming changes and connection dictionaries.
        /// </summary>
        private readonly int _interface4CONPrimaryLineClientsId;
        private readonly int _interface4CONHasLinesId;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitationByNormFor4ConHandler" /> class.
        /// </summary>
        /// <param name="modelErrorRegister">The model error register.</param>
        /// <param name="helper">The product database access service.</param>
        /// <param name="runtimeChangeController">The <see cref="IRuntimeChangeController" />.</param>
        /// <param name="localizedRules"><see cref="ILocalizedRules"/></param>
        /// <param name="runtimeContext">The runtime context.</param>
        /// <param name="productNameHandler">The product name handler.</param>
        /// <param name="validationNormsService">The validation norms service.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     helper
        ///     or
        ///     runtimeChangeController.
        /// </exception>
        public LimitationByNormFor4ConHandler(IModelErrorRegister modelErrorRegister, IModelHelper helper, IRuntimeChangeController runtimeChangeController, ILocalizedRules localizedRules, IRuntimeContext runtimeContext, IProductNameHander productNameHandler, IValidationNormsService validationNormsService)
        {
            // Only these two are checked here because the constructor calls them at once; the
            // other services are stored unchecked and are first used in later callbacks.
            ArgumentChecker.ThrowIfNullFast(helper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _runtimeContext = runtimeContext;

            _modelErrorRegister = modelErrorRegister;
            _helper = helper;
            _localizedRules = localizedRules;
            _productNameHandler = productNameHandler;
            _validationNormsService = validationNormsService;

            // The ids must be resolved before the SubscribeConnectionChanged calls below, which
            // take them as keys.
            _interface4CONPrimaryLineClientsId = _helper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
            _interface4CONHasLinesId = _helper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONHasLines);

            // Undo subscriptions are keyed by change type, so Undo receives every connection and
            // property change and filters them itself.
            runtimeChangeController.SubscribeUndo(typeof(RuntimeChangeConnection), this);
            runtimeChangeController.SubscribeUndo(typeof(RuntimeChangeProperty), this);

            runtimeChangeController.SubscribeConnectionChanged(_interface4CONHasLinesId, this);
            runtimeChangeController.SubscribeConnectionChanged(_interface4CONPrimaryLineClientsId, this);

            // A country change can switch the rule on or off, while the display flag is mirrored
            // into the validation norms service.
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChangeController.SubscribePropertyChanged("DisplaysTextNotAllowedByNorm", this);
        }

        #endregion

        #region IPipelineCalculator Members

        /// <inheritdoc />
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            Rebuild(node);
        }

        #endregion

        #region IRuntimeChangeConnectionObserver Members

        /// <inheritdoc />
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            Node updateNode = change.Node;

            // On connect, change.Node is the client just attached, its parent is the line and the
            // line's parent is the 4CON device. For a client → second line → device chain, the
            // device is the node that gets queued.
            if (change.Interface.Id == _interface4CONPrimaryLineClientsId && change.Connect)
            {
                Node parent = _helper.GetParent(change.Node);
                updateNode = _helper.GetParent(parent);
            }
            else if (change.Interface.Id == _interface4CONPrimaryLineClientsId)
            {
                // disconnecting or reconnecting in normal way, but still need to remove warning
                updateNode = _helper.GetParent(change.RemoteNode);

                if (!change.Connect && _localizedRules.IsValid("Vde0833_4con")) // only when validation enabled
                {
                    // The detached client no longer sits on the second line, so its norm
                    // registration is cleared here. Rebuild only visits clients that are still
                    // attached.
                    _validationNormsService.RegisterNorm(change.Node, false, FireModelDefinitions.Vde0833NormName);
                }
            }

            // For changes on the has-lines interface, change.Node itself is queued unchanged.
            _runtimeContext.Runtime.AddToPipeline(this, updateNode);
        }

        #endregion

        #region IRuntimeChangePropertyObserver Members

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(change);

            if (change.PropertyId.Equals("DisplaysTextNotAllowedByNorm", StringComparison.Ordinal))
            {
                // Rebuild writes this flag on clients, so every flag it sets or clears reaches the
                // validation norms service through this handler.
                _validationNormsService.RegisterNorm(change.Node, change.Node.PropertyBag.GetProperty<bool>("DisplaysTextNotAllowedByNorm"), FireModelDefinitions.Vde0833NormName);
            }

            if (change.PropertyId.Equals("ProjectCountry", StringComparison.Ordinal))
            {
                // Only direct children of the changed node are searched. Each one offering the
                // has-lines down interface is queued so that Rebuild re-evaluates it under the new
                // country.
                IEnumerable<Node> devicesWithInterface4CON = _helper.GetChildren(change.Node).Where(p => p.ProductInfo.DownInterfaces.Any(i => i.Id == _interface4CONHasLinesId));
                devicesWithInterface4CON.ForEach(p => _runtimeContext.Runtime.AddToPipeline(this, p));
            }
        }

        #endregion

        #region IRuntimeChangeUndoObserver Members

        /// <inheritdoc />
        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            var propertyChange = change as RuntimeChangeProperty;

            if (propertyChange != null && propertyChange.PropertyId.Equals("ProjectCountry", StringComparison.Ordinal))
            {
                IEnumerable<Node> devicesWithInterface4CON = _helper.GetChildren(propertyChange.Node).Where(p => p.ProductInfo.DownInterfaces.Any(i => i.Id == _interface4CONHasLinesId));
                // The rule is evaluated for both the old and the new country value. Clients are
                // touched only when the result differs between the two.
                var isValidOld = _localizedRules.IsValid("Vde0833_4con", propertyChange.OldValue.ToString());
                var isValidNew = _localizedRules.IsValid("Vde0833_4con", propertyChange.NewValue.ToString());

                if (isValidOld != isValidNew)
                {
                    foreach (var devid4CON in devicesWithInterface4CON)
                    {
                        Connection secondLineConnection;
                        if (devid4CON.Connections.TryGetValue(_interface4CONHasLinesId, out secondLineConnection) && secondLineConnection.Nodes.Count > 1)
                        {
                            // The same second-line position as in Rebuild. The
                            // primary-line-clients connection is looked up with TryGetValue here,
                            // so a missing entry is skipped.
                            Node secondLine = secondLineConnection.Nodes[IndexOfSecondLine4Con];
                            Connection primaryLineClients;
                            if (secondLine.Connections.TryGetValue(_interface4CONPrimaryLineClientsId, out primaryLineClients) && primaryLineClients.Nodes.Count > 0)
                            {
                                foreach (Node p in primaryLineClients.Nodes)
                                {
                                    // Undo restores the registration that held under the old
                                    // country and redo applies the new one, for every client on
                                    // the second line.
                                    if (undo)
                                    {
                                        _validationNormsService.RegisterNorm(p, isValidOld, FireModelDefinitions.Vde0833NormName);
                                    }
                                    else
                                    {
                                        _validationNormsService.RegisterNorm(p, isValidNew, FireModelDefinitions.Vde0833NormName);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Evaluated with the current country, after the property branch above has run.
            if (_localizedRules.IsValid("Vde0833_4con"))
            {
                var connectionChange = change as RuntimeChangeConnection;
                if (connectionChange != null && !connectionChange.Connect
                    && connectionChange.Interface.Id == _interface4CONPrimaryLineClientsId)
                {
                    // disconnecting through undo/redo
                    _validationNormsService.RegisterNorm(
                        connectionChange.Node,
                        connectionChange.Node.PropertyBag.GetProperty<bool>("DisplaysTextNotAllowedByNorm"),
                        FireModelDefinitions.Vde0833NormName);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds on specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        private void Rebuild(Node node)
        {
            Connection interface4CONConnection;
            // Returns without changes when the node has no has-lines connection or that connection
            // has only one node.
            if (!node.Connections.TryGetValue(_interface4CONHasLinesId, out interface4CONConnection) || interface4CONConnection.Nodes.Count <= IndexOfSecondLine4Con)
            {
                return;
            }

            Node secondLine = interface4CONConnection.Nodes[IndexOfSecondLine4Con];
            // Unlike the undo path, this uses the indexer, so the second line is expected to carry
            // a primary-line-clients entry.
            Connection primaryLineClients = secondLine.Connections[_interface4CONPrimaryLineClientsId];

            if (_localizedRules.IsValid("Vde0833_4con"))
            {
                // Clients without an additional-element main node are the ones counted as not
                // allowed on the second line. For example, three clients with one main node set
                // give two flagged products and an error.
                List<Node> antiVDE0833Products = primaryLineClients.Nodes.Where(n => n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode) == null).ToList();
                if (antiVDE0833Products.Count > 0)
                {
                    foreach (Node antiVDE0833Product in antiVDE0833Products)
                    {
                        antiVDE0833Product.PropertyBag.SetProperty("DisplaysTextNotAllowedByNorm", true);
                    }

                    // The line is marked as having errors while at least one such product exists.
                    // It is cleared in the else branch once none remain.
                    secondLine.PropertyBag.SetProperty("ConnectionWithErrors", true);
                    string nameBase = _productNameHandler.GetNameByAspects(node, new string[] { "Category", "DeviceType" });
                    string message = string.Format(Resources.VDE0833NormBySecondLine4ConIsActive, nameBase);
                    // The message is built from the device's Category and DeviceType name aspects.
                    // It is registered on the device node, under the "ConnectionDisabled" key that
                    // Unregister removes.
                    _modelErrorRegister.Register(node, null, "ConnectionDisabled", message, ErrorTypes.Error | ErrorTypes.Vde0833ProductLimitExceeded, null);
                }
                else
                {
                    _modelErrorRegister.Unregister(node, "ConnectionDisabled");
                    secondLine.PropertyBag.SetProperty("ConnectionWithErrors", false);
                }

                // Clients that do carry a main node are the complementary set. They raise a
                // separate warning rather than the error above.
                List<Node> devicesOnBothLines = primaryLineClients.Nodes.Where(n => n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode) != null).ToList();
                if (devicesOnBothLines.Count > 0)
                {
                    string name = _productNameHandler.GetNameByAspects(node, new string[] { "Category", "DeviceType" });
                    string message = string.Format(Resources.VDE0833ConvetionalDevicesBothPrimaryLines, name);
                    _modelErrorRegister.Register(node, null, ProductsOnBothLinesWarning, message, ErrorTypes.ReplacementInformation | ErrorTypes.Vde0833ProductLimitExceeded | ErrorTypes.Production, null);
                }
                else
                {
                    _modelErrorRegister.Unregister(node, ProductsOnBothLinesWarning);
                }

                // While the rule is valid the second line stays disabled whether or not any client
                // was found.
                secondLine.PropertyBag.SetProperty("ConnectionDisabled", true);
            }
            else
            {
                // With the rule inactive both registrations are removed and every flag set above
                // is reset, including the display flag on each client.
                _modelErrorRegister.Unregister(node, "ConnectionDisabled");
                _modelErrorRegister.Unregister(node, ProductsOnBothLinesWarning);

                secondLine.PropertyBag.SetProperty("ConnectionDisabled", false);
                secondLine.PropertyBag.SetProperty("ConnectionWithErrors", false);
                foreach (Node product in primaryLineClients.Nodes)
                {
                    product.PropertyBag.SetProperty("DisplaysTextNotAllowedByNorm", false);
                }
            }
        }

        #endregion
    }
}
