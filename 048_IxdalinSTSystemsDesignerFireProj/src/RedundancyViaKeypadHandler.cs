namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Service to update Keypad to fit other changes.
    /// </summary>
    internal class RedundancyViaKeypadHandler : IRuntimeService, IRuntimeChangePropertyObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly int _panelRedundancyViaKeypadId;

        /// <summary>
        /// Initializes a new instance of the <see cref="RedundancyViaKeypadHandler"/> class.
        /// </summary>
        /// <param name="runtimeHelper">The runtime helper.</param>
        /// <param name="changeSubscriber">The runtime change controller.</param>
        /// <param name="modelHelper">The model helper.</param>
        public RedundancyViaKeypadHandler(IRuntimeHelper runtimeHelper, IRuntimeChangeController changeSubscriber, IModelHelper modelHelper)
        {
            _runtimeHelper = runtimeHelper;
            _panelRedundancyViaKeypadId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelRedundancyViaKeypad);

            changeSubscriber.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            changeSubscriber.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, this);
        }

        /// <summary>
        /// Changes the property.
        /// </summary>
        /// <param name="change">The property change.</param>
        /// <param name="context">The runtime context.</param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            // The handler reacts to both panel type and redundancy changes, so the keypad state is
            // re-evaluated from the current property values, not from the changed property alone.
            ArgumentChecker.ThrowIfNullFast(change);

            var panel = change.Node;
            // A keypad is wanted only when the redundancy value is the keypad variant and the
            // panel is the modular type; any other combination removes it.
            var redundantForTheFirstTime = panel.PropertyBag.PropertyEquals(FireModelDefinitions.RedundantPanelProperty, FireModelDefinitions.RedundancyViaKeypadValue);
            var isAvenarPanel = panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, nameof(FireModelDefinitions.AvenarModularFirePanel));

            // Adding new Panel Operation Keypad
            if (redundantForTheFirstTime && isAvenarPanel)
            {
                TryAddKeypad(panel, context);
            }
            else
            {
                TryRemoveKeypad(panel, context);
            }
        }

        private void TryAddKeypad(Node panel, SearchContext context)
        {
            // A keypad is created only if the interface exists and is still empty, so repeated
            // change events never add a second keypad.
            if (panel.Connections.TryGetValue(_panelRedundancyViaKeypadId, out var connection) && connection.Nodes.Count == 0)
            {
                var keypadProductInfo = connection.InterfaceInfo.Products.First();
                var keypad = _runtimeHelper.CreateNewAndConnect(keypadProductInfo, 1, connection.InterfaceInfo, panel, context);
                var keypadData = keypad.PropertyBag.InternalStorage;
                // A single space stops the order number being built without a suffix while still
                // producing a valid number.
                keypadData["CtnSuffix"] = " ";  // empty string to prevent the building of CTN without suffix. We still need a white space to have a proper CTN/SAP-Number.
                keypadData["TaxonomySuffix"] = FireModelDefinitions.RedundancyOfPanelControllerTaxonomySuffix;
                keypadData["IsRedundant"] = true;
            }
        }

        private void TryRemoveKeypad(Node panel, SearchContext context)
        {
            if (panel.Connections.TryGetValue(_panelRedundancyViaKeypadId, out var connection) && connection.Nodes.Count > 0)
            {
                // The list is copied first because removing a keypad changes connection.Nodes
                // during the loop.
                foreach (var keypad in connection.Nodes.ToList())
                {
                    _runtimeHelper.Remove(keypad, context);
                }
            }
        }
    }
}
