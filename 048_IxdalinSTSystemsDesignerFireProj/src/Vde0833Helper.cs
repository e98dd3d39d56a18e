/*
 * Finds transmission devices and panels: a device's kind is the integer in the attribute named by
 * FireModelDefinitions.Vde0833DeviceAttribute, compared with EnoNumber or RmlNumber. Panels are
 * the nodes connected to the runtime root through the panel-to-system interface. Both ids are
 * resolved once in the constructor. LocateDevice and PanelWithTransmissionDevices build on
 * GetDevicesWithType, which filters the children that the model helper returns for a parent.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class Vde0833Helper
{
    public const int EnoNumber = 1;
    public const int RmlNumber = 2;

    public const int MultipleExtinguishingAreasPanel = 1;
    public const int MultipleExtinguishingAreasLoop = 2;

    private readonly IModelHelper _helper;
    private readonly IRuntime _runtime;
    private readonly int _transmissionDeviceId;
    private readonly int _panelToSystemId;

    public Vde0833Helper(IModelHelper helper, IRuntime runtime)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(helper);
        Foundation.ArgumentChecker.ThrowIfNullFast(runtime);
        _helper = helper;
        _runtime = runtime;
        _transmissionDeviceId = _helper.GetAttributeId(FireModelDefinitions.Vde0833DeviceAttribute);
        _panelToSystemId = _helper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
    }

    public List<Node> GetDevicesWithType(Node parent, int type)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(parent);
        return _helper.GetChildren(parent).Where(p => IsDeviceWithType(p, type)).ToList();
    }

    public bool IsDeviceWithType(Node node, int type)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(node);
        // A node without the attribute never matches; a node whose attribute value is 2 matches
        // type RmlNumber only.
        return node.ProductInfo.Attributes.TryGet(_transmissionDeviceId, out int attributeValue) && attributeValue == type;
    }

    public bool LocateDevice(Node parent, int type, out Node panel, out Node device)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(parent);
        panel = null;
        device = null;
        // Only the first matching device is taken, and its panel is the model helper's
        // GetParentOrTemp of that device. True is returned only when both were found.
        var devices = GetDevicesWithType(parent, type);
        if (devices.Count > 0)
        {
            device = devices.First();
            panel = _helper.GetParentOrTemp(device);
        }

        return device != null && panel != null;
    }

    public bool HasRedundantPanel(Node ignorePanel = null)
    {
        // The optional panel is excluded, so a caller can ask whether any other panel is
        // redundant.
        return AllPanels().Any(p => p != ignorePanel && PanelRedundancyHelper.IsRedundant(p));
    }

    public List<Node> AllPanels()
    {
        if (_runtime.Root.Connections.TryGetValue(_panelToSystemId, out var connection))
        {
            return connection.Nodes.ToList();
        }

        return new List<Node>();
    }

    public Node PanelWithTransmissionDevices()
    {
        Node panel = null;
        var panels = AllPanels();
        bool eno = GetDevicesWithType(_runtime.Root, EnoNumber).Count > 0;
        bool rml = GetDevicesWithType(_runtime.Root, RmlNumber).Count > 0;
        // When both kinds are present, the first panel holding both is chosen; failing that, the
        // first panel holding an EnoNumber device is chosen.
        if (eno && rml)
        {
            var deviceInPanel = panels.Where(p => GetDevicesWithType(p, EnoNumber).Count > 0 && GetDevicesWithType(p, RmlNumber).Count > 0).ToList();
            panel = deviceInPanel.Count > 0 ? deviceInPanel.First() : panels.First(p => GetDevicesWithType(p, EnoNumber).Count > 0);
        }
        else if (eno)
        {
            // When only one kind is present, the first panel holding a device of that kind is
            // chosen.
            panel = panels.First(p => GetDevicesWithType(p, EnoNumber).Count > 0);
        }
        else if (rml)
        {
            panel = panels.First(p => GetDevicesWithType(p, RmlNumber).Count > 0);
        }
        else if (panels.Count > 0)
        {
            // With no transmission devices under the root, the first panel is returned, or null
            // when there are no panels.
            panel = panels.First();
        }

        return panel;
    }
}
