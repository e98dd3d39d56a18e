/*
 * Watches the Aux1 and Aux2 alarm current properties and, when either changes on a node, hands
 * that node to the runtime pipeline. The calculation compares each aux alarm current with the
 * node's maximum aux current. Only for an aux input above that maximum does it check the
 * non-primary powered children whose scoped parent or self is predefined to that aux zone.
 * Subscriptions are made in the constructor and removed on the first dispose.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class CustomLsnPowerHandler : IRuntimeChangePropertyObserver, IPipelineCalculator, IDisposable
{
    /// <summary>
    /// Static and shared by every instance; subscribe and unsubscribe both walk this list, so they
    /// stay symmetric.
    /// </summary>
    private static readonly List<string> _subscribeToProperties = [FireModelDefinitions.Aux1AlarmCurrentProperty, FireModelDefinitions.Aux2AlarmCurrentProperty];
    private readonly IRuntimeChangeController _runtimeChangeController;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly PowerSchemeDataService _powerSchemeDataService;
    private readonly PowerSchemeCalculator _calculator;
    private readonly IModelHelper _modelHelper;
    private readonly IRuntime _runtime;
    private const string FindOrCreateMultipleInterface = "FindOrCreateMultiple";
    private bool _disposedValue;

    public CustomLsnPowerHandler(IRuntimeChangeController runtimeChangeController,
        IModelErrorRegister modelErrorRegister,
        PowerSchemeDataService powerSchemeDataService,
        PowerSchemeCalculator calculator, IModelHelper modelHelper, IRuntime runtime)
    {
        _runtimeChangeController = runtimeChangeController;
        _modelErrorRegister = modelErrorRegister;
        _powerSchemeDataService = powerSchemeDataService;
        _calculator = calculator;
        _modelHelper = modelHelper;
        _runtime = runtime;
        SubscribeProperties();
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        var node = change.Node;
        // Nothing is computed here; the node is queued with this handler as its pipeline
        // calculator.
        _runtime.AddToPipeline(this, node);
    }

    public void Calculate(Node node, SearchContext context)
    {
        var maxCurrentAux = node.PropertyBag.GetProperty<decimal>(FireModelDefinitions.MaxAuxCurrentProperty);
        var aux1AlarmCurrent = node.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux1AlarmCurrentProperty);
        var aux2AlarmCurrent = node.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux2AlarmCurrentProperty);
        // Connections with a primary interface are dropped, and the nodes of the rest are
        // flattened into one list that both aux checks reuse.
        var childNodes = _powerSchemeDataService.GetPowerUpConnections(node).ToList()
            .Where(c => !_powerSchemeDataService.IsPrimary(c.InterfaceInfo))
            .SelectMany(c => c.Nodes).ToList();

        // Strict comparison: with a maximum of 0.5, an aux1 current of 0.5 skips the check and 0.6
        // runs it.
        if (aux1AlarmCurrent > maxCurrentAux)
        {
            var nodesAux1 = childNodes.Where(s => _modelHelper.GetScopedParentOrSelf(s).PropertyBag.PropertyEquals(FireModelDefinitions.ZonePredefinedProperty, FireModelDefinitions.AuxInputAux1)); //zone
            EnsureLimit(nodesAux1, maxCurrentAux);
        }
        if (aux2AlarmCurrent > maxCurrentAux)
        {
            var nodesAux2 = childNodes.Where(s => _modelHelper.GetScopedParentOrSelf(s).PropertyBag.PropertyEquals(FireModelDefinitions.ZonePredefinedProperty, FireModelDefinitions.AuxInputAux2)); //zone
            EnsureLimit(nodesAux2, maxCurrentAux);
        }
    }

    private void EnsureLimit(IEnumerable<Node> nodesAux, decimal max)
    {
        foreach (var aux in nodesAux)
        {
            var result = _calculator.GetOutputCurrent(aux);
            // Alarm current is spread over the node's count, so 1.2 over a count of 3 gives 0.4,
            // which passes a maximum of 0.5.
            if (result.AuxLine.Alarm / aux.Count > max)
            {
                // A node over the limit gets an error only if one of its product interfaces has
                // this behavior; otherwise nothing is registered.
                if (aux.ProductInfo.Interfaces.Any(i => i.Value.Model.Behavior == FindOrCreateMultipleInterface))
                {
                    _modelErrorRegister.Register(aux, null, nameof(CustomLsnPowerHandler), "Distribution error", ErrorTypes.RuleError | ErrorTypes.UserCritical);
                }
            }
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls unsubscribe only once; the disposing argument is
        // not consulted.
        if (!_disposedValue)
        {
            UnsubscribeProperties();
            _disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    private void SubscribeProperties()
    {
        foreach (var propertyName in _subscribeToProperties)
        {
            _runtimeChangeController.SubscribePropertyChanged(propertyName, this);
        }
    }

    private void UnsubscribeProperties()
    {
        foreach (var propertyName in _subscribeToProperties)
        {
            _runtimeChangeController.UnsubscribePropertyChanged(propertyName, this);
        }
    }
}
