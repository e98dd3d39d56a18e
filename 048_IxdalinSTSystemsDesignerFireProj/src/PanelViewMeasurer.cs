/*
 * Measures a panel view whose expanded extra size comes from two groups: its housings and the
 * panels linked through the panel-to-panel interface. Every housing counts as
 * ViewMeasures.PanelHousingSize, whatever its kind. Housing nodes are gathered from the panel
 * type's housing interface group and from four further interface connections on the panel. The two
 * groups are each appended horizontally and combined with SizeHelper.CombineMaximums. The fixed
 * summary width is then appended, and the children offset is subtracted.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class PanelViewMeasurer : NodeViewMeasurer
{
    private const string HousingToPanelGroup = "HousingsToPanelGroup";
    /// <summary>
    /// Summary area appended after the housings and linked panels; only its width is non-zero.
    /// </summary>
    private Size _summarySize = new(270, 0);
    /// <summary>
    /// Interface ids cached by InitInterfaceIds; 0 means not yet looked up.
    /// </summary>
    private int _panelTypeId;
    private int _keypadHousingId;
    private int _powerSupplyHousingId;
    private int _fppHousingId;
    private int _networkingHousingId;

    public PanelViewMeasurer(IEnumerable<Lazy<IDecoratorMeasurer, NamedMetadata>> decoratorsMeasurers, Size baseSize, Size baseCollapsedSize, Size childrenOffset, bool isCollapsable)
        : base(decoratorsMeasurers, baseSize, baseCollapsedSize, childrenOffset, isCollapsable)
    {
    }

    protected override Size GetChildrenAdditionalSize(Node node, ModelTreeViewMeasurer measurer)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var housingSizes = GetHousings(node).Select(h => ViewMeasures.PanelHousingSize);
        var housingSize = AgregateChildrenSizes(housingSizes);

        var panelToPanelInterfaceId = node.RuntimeContext.Helper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        // Linked panels are measured through the tree measurer, so each contributes whatever size
        // its own measurer reports.
        var childrenSizes = node.Connections[panelToPanelInterfaceId].Nodes.Select(n => measurer.MeasureItemSize(n)).ToList();
        var childrenSize = AgregateChildrenSizes(childrenSizes);
        var additionalSize = SizeHelper.CombineMaximums(housingSize, childrenSize);
        additionalSize = SizeHelper.AppendHorizontally([additionalSize, _summarySize]);
        return SizeHelper.Substract(additionalSize, ChildrenOffset);
    }

    protected override Size AgregateChildrenSizes(IEnumerable<Size> sizes)
    {
        return SizeHelper.AppendHorizontally(sizes.ToArray());
    }

    private List<Node> GetHousings(Node node)
    {
        var helper = node.RuntimeContext.Helper;

        List<Node> housings = [];
        // The ids must be resolved before the lookups below, which read them from the fields.
        InitInterfaceIds(helper);
        // Each of the last four lookups adds nothing when the panel lacks that connection, and
        // only the number of housings affects the size, since each maps to the same size.
        housings.AddRange(MainHousings(node, helper));
        housings.AddRange(RedundantKeypad(node));
        housings.AddRange(PowerSupplyHousing(node));
        housings.AddRange(FppHousing(node));
        housings.AddRange(NetworkingHousing(node));

        return housings;
    }

    private List<Node> NetworkingHousing(Node node)
    {
        return node.Connections.TryGetValue(_networkingHousingId, out Connection connection)
            ? connection.Nodes.ToList()
            : [];
    }

    private List<Node> FppHousing(Node node)
    {
        return node.Connections.TryGetValue(_fppHousingId, out Connection connection)
            ? connection.Nodes.ToList()
            : [];
    }

    private List<Node> PowerSupplyHousing(Node node)
    {
        return node.Connections.TryGetValue(_powerSupplyHousingId, out Connection connection)
            ? connection.Nodes.ToList()
            : [];
    }

    private List<Node> RedundantKeypad(Node node)
    {
        return node.Connections.TryGetValue(_keypadHousingId, out Connection connection)
            ? connection.Nodes.ToList()
            : [];
    }

    private List<Node> MainHousings(Node node, IModelHelper helper)
    {
        // Only the first connected panel type is used. The main housings hang off that panel type,
        // through the first interface in its HousingsToPanelGroup group, rather than off the
        // panel.
        var panelType = node.Connections[_panelTypeId].Nodes.FirstOrDefault();
        if (panelType != null)
        {
            var housingGroup = helper.GetInterfaceGroup(panelType.ProductInfo, HousingToPanelGroup).FirstOrDefault();
            if (housingGroup != null && panelType.Connections.TryGetValue(housingGroup.Id, out Connection connection))
            {
                return connection.Nodes.ToList();
            }
        }

        return [];
    }

    private void InitInterfaceIds(IModelHelper helper)
    {
        // A field still at 0 is looked up again on each call, so an id lookup that returns 0 is
        // repeated every time.
        if (_panelTypeId == 0)
        {
            _panelTypeId = helper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
        }

        if (_keypadHousingId == 0)
        {
            _keypadHousingId = helper.GetInterfaceIdByName(FireModelDefinitions.PanelRedundancyViaKeypad);
        }

        if (_powerSupplyHousingId == 0)
        {
            _powerSupplyHousingId = helper.GetInterfaceIdByName(FireModelDefinitions.PSHousing);
        }

        if (_fppHousingId == 0)
        {
            _fppHousingId = helper.GetInterfaceIdByName(FireModelDefinitions.FppToPanelInterface);
        }

        if (_networkingHousingId == 0)
        {
            _networkingHousingId = helper.GetInterfaceIdByName(FireModelDefinitions.NetworkingHousingInterface);
        }
    }
}
