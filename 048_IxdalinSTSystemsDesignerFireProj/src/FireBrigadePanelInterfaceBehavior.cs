/*
 * Keeps the number of display modules connected to a fire brigade panel node equal to its
 * DisplayModuleQuantity property. A quantity change creates or removes modules over the backward
 * of the module-to-panel interface. On user changes it also updates the LED count. If the panel
 * has no node on the includes interface, it connects the first module there. On load, Initialize
 * passes the stored quantity back through the change controller so the same logic runs.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class FireBrigadePanelInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeChangePropertyObserver,
    IPropertyInitializer
{
    private readonly InterfaceInfo _displayModuleToFBPanelInterface;

    private readonly InterfaceInfo _batIncludesAtg;
    private readonly IModelHelper _helper;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IRuntimeChangeController _runtimeChange;
    /// <summary>
    /// LEDs per display module; the LED property becomes quantity times this value.
    /// </summary>
    private readonly int _maximalLedsCount = 32;

    public FireBrigadePanelInterfaceBehavior(IModelHelper helper, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChange)
    {
        ArgumentChecker.ThrowIfNullFast(helper);
        _helper = helper;
        _runtimeHelper = runtimeHelper;
        _runtimeChange = runtimeChange;
        // First() throws when the model defines no interface with this name.
        _displayModuleToFBPanelInterface = _helper.GetInterfaceByName(FireModelDefinitions.ATGToBATInterface).First();
        _batIncludesAtg = _helper.GetInterfaceByName(FireModelDefinitions.BATIncludesATG).First();

        _runtimeChange.SubscribePropertyChanged(FireModelDefinitions.DisplayModuleQuantity, this);
    }

    public void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(propertyDefinition);
        if (loading)
        {
            // While loading, the stored value is handed to the change controller as a change
            // flagged true, so the module connections are rebuilt from it.
            var oldValue = propertyDefinition.Getter.GetValue(node, propertyDefinition);
            ((IRuntimeChangePropertyObserver)_runtimeChange).PropertyChanged(new RuntimeChangeProperty(node, propertyDefinition.PropertyId, null, oldValue, true), context);
        }
        else
        {
            // A new node starts with one display module in this property.
            node.PropertyBag.SetProperty(propertyDefinition.PropertyId, 1);
        }
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        var node = change.Node;
        // The new value must be an int, otherwise the cast throws.
        var quantityNewValue = (int)change.NewValue;
        if (node.TemporaryParent == null)
        {
            _helper.GetParent(node, out _); //set model parent
        }

        // New modules are created from the first product of the backward interface and connected
        // with the panel's Count.
        var displayRelationInterface = _helper.GetBackwardInterface(_displayModuleToFBPanelInterface);

        // Example: quantity 3 with 1 connected module creates 2 more; the loop repeats until the
        // counts match.
        while (quantityNewValue > node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.Count)
        {
            _runtimeHelper.CreateNewAndConnect(displayRelationInterface.Products.First(), change.Node.Count, _displayModuleToFBPanelInterface, node, context);
        }
        // Surplus modules are removed from the end of the connection list, e.g. quantity 0 with 2
        // modules removes both.
        while (quantityNewValue < node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.Count)
        {
            _runtimeHelper.Remove(node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.Last(), context);
        }

        // Initialization changes leave the stored LED value alone; otherwise 3 modules give 3 * 32
        // = 96 LEDs.
        if (!change.Initialization)
        {
            node.PropertyBag.SetProperty(FireModelDefinitions.DisplayModuleLeds, quantityNewValue * _maximalLedsCount);
        }

        // Only when nothing is attached on the includes interface and at least one module exists
        // is the first module connected there.
        if (!(node.Connections[_batIncludesAtg.Model.Id].Nodes.Count > 0)
            && node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.Count > 0)
        {
            _runtimeHelper.Connect(node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.First(), _batIncludesAtg, node, context, -1);
        }
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        // Calling this always throws InvalidOperationException.
        throw new System.InvalidOperationException();
    }
}
