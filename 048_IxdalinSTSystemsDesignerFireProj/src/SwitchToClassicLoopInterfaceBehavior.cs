/*
 * Keeps each loop's classic-mode flag and an information message in step with whether any node is
 * attached to the loop on the switch-to-classic interface. SatisfyBacklog connects a rooted node
 * to its parent loop and sets the flag. Disconnected clears the flag once the loop holds no such
 * node. A change of "ProjectCountry" walks from the changed node through its panels to their loops
 * and recomputes the flag and message of each loop. Before a new message is registered, the
 * message under the same property key is removed.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// IRuntimeInterfaceBehavior for the "SwitchToClassicLoopInterface" interface.
/// </summary>
public class SwitchToClassicLoopInterfaceBehavior : IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver
{
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IModelHelper _modelHelper;
    private readonly IProductNameHander _productNameHandler;
    /// <summary>
    /// Interface ids are resolved by name once, here in the constructor; later connection lookups
    /// use them as dictionary keys.
    /// </summary>
    private readonly int _switchToClassicLoopInterfaceId;
    private readonly int _panelToSystemId;
    private readonly int _lineModulesToPanelId;
    /// <summary>
    /// These are templates: FormatErrorMessage fills argument 0 with the loop's given name and
    /// argument 1 with the keypad type name.
    /// </summary>
    private readonly string _classicModeAddedMessageError = Resources.FireBrigadeClassicLoopAddedError;
    private readonly string _classicModeRemovedMessageError = Resources.FireBrigadeClassicLoopRemovedError;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="runtimeHelper">The runtime helper.</param>
    /// <param name="modelErrorRegister">The error register.</param>
    /// <param name="modelHelper">The model helper.</param>
    /// <param name="runtimeChangeController">Property change controller to be informed about property changes, not null.</param>
    /// <param name="productNameHandler">The product name handler.</param>
    public SwitchToClassicLoopInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController, IProductNameHander productNameHandler)
    {
        ArgumentChecker.ThrowIfNullFast(modelHelper);
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

        _runtimeHelper = runtimeHelper;
        _modelErrorRegister = modelErrorRegister;
        _modelHelper = modelHelper;
        _productNameHandler = productNameHandler;
        _switchToClassicLoopInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.SwitchToClassicLoopInterface);
        _panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        _lineModulesToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);

        // Without this subscription PropertyChanged is never called; that method also filters on
        // the same property id.
        runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
    }

    /// <inheritdoc />
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(context);
        ArgumentChecker.ThrowIfNullFast(interfaceInfo);

        // An unrooted node is left unconnected, yet the method still reports the backlog as
        // satisfied.
        if (node.IsRooted)
        {
            // The target loop is taken as the node's parent from the model helper, not searched
            // for.
            Node loopNode = _modelHelper.GetParent(node);

            _runtimeHelper.Connect(node, interfaceInfo, loopNode, context, -1);

            // One connected node is enough to turn classic mode on, so no count is checked here.
            loopNode.PropertyBag.SetProperty(FireModelDefinitions.SwitchToClassicLoopProperty, true);

            RegisterMessage(loopNode, _classicModeAddedMessageError);
        }

        return true;
    }

    /// <inheritdoc />
    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(host);

        // If the host still shows any node on the switch interface at this point, the flag and the
        // "added" message stay as they are.
        if (!ThereIsKeypadInLoop(host))
        {
            host.PropertyBag.SetProperty(FireModelDefinitions.SwitchToClassicLoopProperty, false);
            RegisterMessage(host, _classicModeRemovedMessageError);
        }
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);

        if (change.PropertyId == "ProjectCountry")
        {
            // The node that carries the changed property is treated as the system; if it has no
            // panel connection, nothing is recomputed.
            CheckClassicLoopToAllElementsOfSystem(change.Node);
        }
    }

    private void CheckClassicLoopToAllElementsOfSystem(Node systemNode)
    {
        if (systemNode.Connections.TryGetValue(_panelToSystemId, out Connection panelConnection))
        {
            foreach (Node panel in panelConnection.Nodes)
            {
                CheckClassicLoopToPanel(panel);
            }
        }
    }

    private void CheckClassicLoopToPanel(Node panel)
    {
        if (panel.Connections.TryGetValue(_lineModulesToPanelId, out Connection loopConnection))
        {
            foreach (Node loop in loopConnection.Nodes)
            {
                CheckClassicLoopForLoop(loop);
            }
        }
    }

    private void CheckClassicLoopForLoop(Node loop)
    {
        // The loop is reset and then recomputed, so its flag ends up matching whether a keypad is
        // present. A loop without a keypad is left with no message at all, not with the "removed"
        // one.
        UnRegisterMessage(loop);
        loop.PropertyBag.SetProperty(FireModelDefinitions.SwitchToClassicLoopProperty, false);

        if (ThereIsKeypadInLoop(loop))
        {
            loop.PropertyBag.SetProperty(FireModelDefinitions.SwitchToClassicLoopProperty, true);
            RegisterMessage(loop, _classicModeAddedMessageError);
        }
    }

    private bool ThereIsKeypadInLoop(Node loop)
    {
        // Returns false when the connection is missing, null or holds no nodes.
        return loop.Connections.TryGetValue(_switchToClassicLoopInterfaceId, out Connection connection) && connection != null && connection.Nodes.Any();
    }

    private void RegisterMessage(Node loop, string message)
    {
        _modelErrorRegister.Unregister(loop, FireModelDefinitions.SwitchToClassicLoopProperty);

        string errorMessage = FormatErrorMessage(loop, message);
        // The message is registered as Information, keyed by the classic-loop property name.
        _modelErrorRegister.Register(loop, null, FireModelDefinitions.SwitchToClassicLoopProperty, errorMessage, ErrorTypes.Information);
    }

    private void UnRegisterMessage(Node loop)
    {
        _modelErrorRegister.Unregister(loop, FireModelDefinitions.SwitchToClassicLoopProperty);
    }

    private string FormatErrorMessage(Node loop, string message)
    {
        string loopName = loop.PropertyBag.GetProperty<string>("GivenName");
        string keypadName = GetKeypadTaxonomy();

        return string.Format(message, loopName, keypadName);
    }

    private string GetKeypadTaxonomy()
    {
        // The keypad is the first known product that offers the switch interface as a down
        // interface. If no product matches, an empty name is formatted into the message.
        ProductInfo keypadProductInfo = _modelHelper.AllProducts.FirstOrDefault(s => s.DownInterfaces.Any(i => i.Id == _switchToClassicLoopInterfaceId));
        return keypadProductInfo == null ? string.Empty : _productNameHandler.GetNameByAspects(keypadProductInfo, "Type");
    }
}
