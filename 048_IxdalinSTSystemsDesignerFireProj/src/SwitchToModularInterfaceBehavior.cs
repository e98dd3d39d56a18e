/*
 * Runs when a node is attached to a panel. It compares how many nodes that connection already
 * holds with a loop limit derived from the panel type and the firmware. When the count is exactly
 * at the limit and the project is not loading, the panel type is switched to a modular variant and
 * an information message is registered. The node is connected afterwards in either case.
 * GetMaximum returns int.MaxValue for panels that are neither LoopFirePanel nor
 * AvenarCompactFirePanel. The modular types set here therefore never trigger a second switch.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// The behavior checks whether the number of loops of the <see cref="FireModelDefinitions.PanelTypesToPanel"/> and/or <see cref="FireModelDefinitions.LimitModulesToPanel_LSN300"/> and
/// <see cref="FireModelDefinitions.LimitLsnToPanel1200"/> LimitModules connections is reaching its limits.
/// If so its panel will be switched to its modular interpretation.
/// </summary>
/// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeInterfaceBehavior" />
public class SwitchToModularInterfaceBehavior : IRuntimeInterfaceBehavior
{
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IProductNameHander _productNameHandler;
    private readonly ILocalizationService _localizationService;
    private readonly int _panelTypeToPanelId;
    private readonly int _limitLsn300Id;
    private readonly int _limitLsnToPanel1200Id;

    public SwitchToModularInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IProductNameHander productNameHandler, ILocalizationService localizationService, IModelHelper helper)
    {
        ArgumentChecker.ThrowIfNullFast(helper);
        _runtimeHelper = runtimeHelper;
        _modelErrorRegister = modelErrorRegister;
        _productNameHandler = productNameHandler;
        _localizationService = localizationService;
        _panelTypeToPanelId = helper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
        _limitLsn300Id = helper.GetInterfaceIdByName(FireModelDefinitions.LimitModulesToPanel_LSN300);
        _limitLsnToPanel1200Id = helper.GetInterfaceIdByName(FireModelDefinitions.LimitLsnToPanel1200);
    }

    /// <inheritdoc />
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(context);
        ArgumentChecker.ThrowIfNullFast(interfaceInfo);

        // When no suitable parent is found, the node stays unconnected, but true is still
        // returned.
        Node parent = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
        if (parent != null)
        {
            // The indexer requires the parent to already have a connection for this interface id.
            Connection connection = parent.Connections[interfaceInfo.Id];
            // The count is taken before the new node is connected. For example, with a maximum of
            // 2 and two nodes already attached, the third node sees 2 == 2 and triggers the
            // switch.
            int panelModulesCount = connection.Nodes.Count;
            int givenPanelMaximum = GetMaximum(parent);
            if (panelModulesCount == givenPanelMaximum && !context.Loading)
            {
                string panelType = parent.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);
                // Any type other than LoopFirePanel maps to AvenarModularFirePanel; given
                // GetMaximum, only AvenarCompactFirePanel can reach this point.
                string newPanelType = panelType == "LoopFirePanel" ? "ModularFirePanel" : "AvenarModularFirePanel";
                parent.PropertyBag.SetProperty(FireModelDefinitions.PanelTypeProperty, newPanelType);

                string loopConnectionName = _productNameHandler.GetCommonName(connection.InterfaceInfo.Products, true);
                // Message arguments are, in order: the localized old type, the limit, the common
                // product name of the connection's interface, and the localized new type.
                string upgradeTo5000Message = string.Format(Resources.FPA1200ToFPA5000UpgradeMessage, _localizationService[panelType], givenPanelMaximum, loopConnectionName, _localizationService[newPanelType]);
                _modelErrorRegister.Register(parent, null, nameof(SwitchToModularInterfaceBehavior), upgradeTo5000Message, ErrorTypes.Information);
            }

            _runtimeHelper.Connect(node, interfaceInfo, parent, context, -1);
        }

        return true;
    }

    private int GetMaximum(Node panel)
    {
        // Other panel types are treated as unlimited.
        if (!panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel") && !panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "AvenarCompactFirePanel"))
        {
            return int.MaxValue;
        }

        // The first node on the panel-type connection supplies the limit interfaces; the indexer
        // requires that connection to exist.
        Node limitLsnTtyNumber = panel.Connections[_panelTypeToPanelId].Nodes.FirstOrDefault();
        if (limitLsnTtyNumber == null)
        {
            return int.MaxValue;
        }

        int maximum;
        if (panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel"))
        {
            // Legacy firmware on the project root fixes the limit at two loops, whatever the limit
            // interface says.
            if (panel.RuntimeContext.Runtime.Root.PropertyBag.PropertyEquals(FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLegacy))
            {
                maximum = 2;
            }
            else
            {
                // Otherwise the limit is the multiplicity of the LSN 1200 limit interface.
                maximum = limitLsnTtyNumber.Connections[_limitLsnToPanel1200Id].InterfaceInfo.Multiplicity;
            }
        }
        else
        {
            // AvenarCompactFirePanel takes its limit from the multiplicity of the LSN300 limit
            // interface.
            maximum = limitLsnTtyNumber.Connections[_limitLsn300Id].InterfaceInfo.Multiplicity;
        }

        return maximum;
    }
}
