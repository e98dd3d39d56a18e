/*
 * Reacts to edits of display-module LEDs, used brigade LEDs or used brigade outputs. It computes
 * an aux current that rises in equal steps from the standby toward the alarm current as the used
 * count grows. The result is written onto the changed node as a power-scheme current override. For
 * display modules, the figures come from the connected node's product and are scaled by the module
 * quantity. The other two properties use the node's own product figures.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

internal class FireBrigadeCalculator : IRuntimeService, IRuntimeChangePropertyObserver
{
    private readonly PowerSchemeCalculator _powerCalculator;
    private readonly PowerSchemeDataService _powerSchemeDataService;
    private readonly InterfaceInfo _displayModuleToFBPanelInterface;

    /// <summary>
    /// Divisors that split the standby-to-alarm aux span into equal per-LED and per-output steps.
    /// </summary>
    private readonly int _leds = 32;
    private readonly int _outputs = 32;

    public FireBrigadeCalculator(IRuntimeChangeController runtimeChange, PowerSchemeCalculator powerCalculator,
        IModelHelper helper, PowerSchemeDataService powerSchemeDataService)
    {
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.DisplayModuleLeds, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.UsedBrigadeLeds, this);
        runtimeChange.SubscribePropertyChanged(FireModelDefinitions.UsedBrigadeOutputs, this);
        _powerCalculator = powerCalculator;
        _powerSchemeDataService = powerSchemeDataService;
        // First throws when no interface has that name.
        _displayModuleToFBPanelInterface = helper.GetInterfaceByName(FireModelDefinitions.ATGToBATInterface).First();
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        PowerSchemeCurrentData powerSchemeCurrentData = null;
        // The node's own product data is read for every change, though only the last two branches
        // use it.
        var powerSchemeCurrentData1 = _powerSchemeDataService.GetProductInfo(change.Node.ProductInfo).CurrentData;
        if (change.PropertyId == FireModelDefinitions.DisplayModuleLeds)
        {
            var quantity = (int) change.Node.PropertyBag.GetProperty(FireModelDefinitions.DisplayModuleQuantity);
            var connectedNode =
                change.Node.Connections[_displayModuleToFBPanelInterface.Model.Id].Nodes.FirstOrDefault();
            // Without a connected node, no override is produced and nothing is written.
            if (connectedNode != null)
            {
                var powerSchemeCurrentData2 =
                    _powerSchemeDataService.GetProductInfo(connectedNode.ProductInfo).CurrentData;
                // формируются расчетные номиналы панели дополнительного мимика
                var cStandby = powerSchemeCurrentData2.AuxLine.Standby * quantity;
                var cStep = (powerSchemeCurrentData2.AuxLine.Alarm - powerSchemeCurrentData2.AuxLine.Standby) /
                            _leds;
                // Worked example: a standby of 10, alarm of 42, quantity 2 and 16 LEDs give
                // cStandby 20 and a step of 1, so cParam is 36.
                var cParam = cStandby + cStep * (int) change.NewValue;
                // The primary current is scaled by quantity, and the same aux value fills all
                // three current fields.
                powerSchemeCurrentData = new PowerSchemeCurrentData(powerSchemeCurrentData2.PrimaryLine * quantity,
                    new PowerSchemeCurrent(cParam, cParam, cParam));
            }
        }
        else if (change.PropertyId == FireModelDefinitions.UsedBrigadeLeds)
        {
            var cStep = (powerSchemeCurrentData1.AuxLine.Alarm - powerSchemeCurrentData1.AuxLine.Standby) / _leds;
            // Same formula as above, without quantity scaling, using the node's own product.
            var cParam = powerSchemeCurrentData1.AuxLine.Standby + cStep * (int) change.NewValue;
            powerSchemeCurrentData = new PowerSchemeCurrentData(powerSchemeCurrentData1.PrimaryLine,
                new PowerSchemeCurrent(cParam, cParam, cParam));
        }
        else if (change.PropertyId == FireModelDefinitions.UsedBrigadeOutputs)
        {
            var cStep = (powerSchemeCurrentData1.AuxLine.Alarm - powerSchemeCurrentData1.AuxLine.Standby) /
                        _outputs;
            var cParam = powerSchemeCurrentData1.AuxLine.Standby + cStep * (int) change.NewValue;
            powerSchemeCurrentData = new PowerSchemeCurrentData(powerSchemeCurrentData1.PrimaryLine,
                new PowerSchemeCurrent(cParam, cParam, cParam));
        }
        
        // Only the three handled properties with usable data produce an override; any other change
        // writes nothing.
        if (powerSchemeCurrentData != null)
        {
            change.Node.PropertyBag.SetProperty(FireModelDefinitions.PowerSchemeCurrentOverride,
                powerSchemeCurrentData);
        }
    }
}
