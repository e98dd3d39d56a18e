/*
 * Checks, for a pair of modules linked through the "Redundant" interface, the total "Count" of the
 * nodes on the TTY redundant per-panel module limit interface. SatisfyBacklog connects a rooted
 * node to the nearest scoped parent that has that interface and then runs the check; Disconnected
 * runs it on the host. CheckLimits decides which of the two modules is measured, clears that
 * module's error and registers a rules conflict when the limit is exceeded. The error is always
 * stored under the class name as its key.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// TTYRedundantPerPanelModuleLimitInterfaceBehavior
/// Registers an error if the number of connections of <see cref="FireModelDefinitions.TTYRedundantPerPanelModuleLimitInterface"/>
/// is higher than its max multiplicity value.
/// </summary>
public class TTYRedundantPerPanelModuleLimitInterfaceBehavior : IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior
{
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IModelHelper _modelHelper;

    private readonly IProductNameHander _productNameHandler;
    private readonly int _interfaceId;
    /// <summary>
    /// Id of the "Redundant" interface, which links a module to its partner module.
    /// </summary>
    private readonly int _interfaceRedundantId;
    private readonly string _ttyRedundantLimitError;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="runtimeHelper">The runtime helper.</param>
    /// <param name="modelErrorRegister">The error register.</param>
    /// <param name="modelHelper">The model helper.</param>
    /// <param name="runtimeChangeController">Property change controller, not null.</param>
    /// <param name="productNameHandler">the product nameHandler</param>
    public TTYRedundantPerPanelModuleLimitInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController, IProductNameHander productNameHandler)
    {
        ArgumentChecker.ThrowIfNullFast(modelHelper);
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

        _runtimeHelper = runtimeHelper;
        _modelErrorRegister = modelErrorRegister;
        _modelHelper = modelHelper;

        _productNameHandler = productNameHandler;
        _interfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.TTYRedundantPerPanelModuleLimitInterface);
        _interfaceRedundantId = _modelHelper.GetInterfaceIdByName("Redundant");
        _ttyRedundantLimitError = nameof(TTYRedundantPerPanelModuleLimitInterfaceBehavior);
    }

    /// <inheritdoc />
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        ArgumentChecker.ThrowIfNullFast(context);
        ArgumentChecker.ThrowIfNullFast(interfaceInfo);

        if (node.IsRooted)
        {
            // The target is the first scoped parent, in the order GetScopedParents returns them,
            // with any connection on the limit interface.
            Node panel = GetModule(node);

            _runtimeHelper.Connect(node, interfaceInfo, panel, context, -1);

            CheckLimits(panel);
        }

        return true;
    }

    /// <inheritdoc />
    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        CheckLimits(host);
    }

    private Node GetModule(Node node)
    {
        return _modelHelper.GetScopedParents(node).FirstOrDefault(i => i.Connections.Any(c => c.Value.InterfaceInfo.Id == _interfaceId));
    }

    private void CheckLimits(Node module)
    {
        // When the module's IsRedundant is true, its partner is measured and the module itself is
        // checked for attached nodes. Otherwise the module is measured and its partner is checked.
        bool isRedundant = module.PropertyBag.GetProperty<bool>("IsRedundant");
        Node fpeModule = isRedundant ? module : GetFpeRedundantOrNot(module);
        Node redundantFpeModule = isRedundant ? GetFpeRedundantOrNot(module) : module;

        // The error is cleared first, so it disappears once the total no longer exceeds the limit.
        UnRegisterMessage(redundantFpeModule);

        // For example, nodes with Count 3 and 2 give 5; with a multiplicity of 4 this raises the
        // error, while a total of exactly 4 does not.
        int numberOfTty = GetNumberOfTty(redundantFpeModule);
        int upperLimit = redundantFpeModule.Connections[_interfaceId].InterfaceInfo.Multiplicity;
        bool itHasRedundantTty = HasRedundantTty(fpeModule);

        // Both conditions must hold: the other module has at least one node on the interface, and
        // the measured total is above the limit.
        if (itHasRedundantTty && numberOfTty > upperLimit)
        {
            RegisterMessage(redundantFpeModule, upperLimit);
        }
    }

    private Node GetFpeRedundantOrNot(Node module)
    {
        module.Connections.TryGetValue(_interfaceRedundantId, out Connection redundantConnection);
        // Returns the first node on the Redundant connection, or null when that connection holds
        // no nodes.
        return redundantConnection.Nodes.FirstOrDefault();
    }

    private int GetNumberOfTty(Node fpeModule)
    {
        fpeModule.Connections.TryGetValue(_interfaceId, out Connection ttyRedundantPerPanelModuleLimitConnection);
        return ttyRedundantPerPanelModuleLimitConnection.Nodes.Sum(n => n.PropertyBag.GetProperty<int>("Count"));
    }

    private bool HasRedundantTty(Node redundantFpeModule)
    {
        // Without a partner there is no redundant TTY, so no error can be raised.
        if (redundantFpeModule == null)
        {
            return false;
        }

        redundantFpeModule.Connections.TryGetValue(_interfaceId, out Connection ttyRedundantPerPanelModuleLimitConnection);
        return ttyRedundantPerPanelModuleLimitConnection.Nodes.Any();
    }

    /// <summary>
    /// show the error message
    /// </summary>
    /// <param name="fpeModule">the module</param>
    /// <param name="capacity">max value for the limit</param>
    public void RegisterMessage(Node fpeModule, int capacity)
    {
        fpeModule.Connections.TryGetValue(_interfaceId, out Connection limitRedundantConnection);
        // The type name comes from the first node on the connection; the message shows that name
        // and the capacity.
        string typeName = _productNameHandler.GetNameByAspects(limitRedundantConnection.Nodes.First(), "Type");
        string errorString = string.Format(Resources.RedundantFireBrigadePeripheryLimitError, typeName, capacity);
        // Registered as a RulesConflict, not as Information, under the class-name key that
        // UnRegisterMessage removes.
        _modelErrorRegister.Register(fpeModule, null, _ttyRedundantLimitError, errorString, ErrorTypes.RulesConflict);
    }

    /// <summary>
    /// hide the error message
    /// </summary>
    /// <param name="fpeModule">the module</param>
    public void UnRegisterMessage(Node fpeModule)
    {
        _modelErrorRegister.Unregister(fpeModule, _ttyRedundantLimitError);
    }
}
