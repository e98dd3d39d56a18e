/*
 * Computes a module's current from its own product current and how many child units are attached
 * through the interface marked by the children-interfaces attribute. Both Add and Calculate
 * recompute from scratch.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class ModuleWithChildrenPowerHandler : IPowerHandler
{
    private readonly PowerSchemeDataService _data;
    private readonly PowerSchemeCalculator _calculator;
    private readonly int _modulesToChildrenInterfacesAttribute;

    public ModuleWithChildrenPowerHandler(PowerSchemeDataService data, PowerSchemeCalculator calculator, IModelHelper helper)
    {
        _data = data;
        _calculator = calculator;
        _modulesToChildrenInterfacesAttribute = helper.GetAttributeId(FireModelDefinitions.ModulesToChildrenInterfacesAttribute);
    }

    public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
    {
        return Recalculate(node);
    }

    public PowerSchemeCurrentData Calculate(Node node)
    {
        return Recalculate(node);
    }

    private PowerSchemeCurrentData Recalculate(Node node)
    {
        // First throws when no connection carries the attribute, so such a connection is a
        // precondition for this handler.
        Connection connection = node.Connections.Values.First(s => s.InterfaceInfo.Attributes.ContainsInt(_modulesToChildrenInterfacesAttribute));

        var downstreamNodes = _data.GetPowerUpConnections(node).SelectMany(s => s.Nodes);
        PowerSchemeCurrentData product = _calculator.GetProductCurrent(node);
        int multiplicity = connection.InterfaceInfo.Multiplicity;
        int count = downstreamNodes.Where(s => connection.InterfaceInfo.Products.Contains(s.ProductInfo)).Sum(s => s.Count);
        // Standby rises from the product's standby toward its alarm in proportion to the filled
        // slots. With standby 10, alarm 50, 2 children and multiplicity 4, the result is 10 +
        // 40*2/4 = 30, which is used for both standby and alarm.
        decimal standby = product.PrimaryLine.Standby + ((product.PrimaryLine.Alarm - product.PrimaryLine.Standby) * count / multiplicity);

        return new PowerSchemeCurrentData(new PowerSchemeCurrent(standby, standby), PowerSchemeCurrent.Zero);
    }
}
