/*
 * Sorts panel nodes by their panel-type string, decides whether a panel is networkable, checks the
 * project firmware setting for legacy FPA, and lists child nodes over a connection id. The Node
 * overloads read the panel type property and pass it to the string overloads.
 */
using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public static class PanelHelper
    {
        public static bool IsPanelLegacy(Node fpaPanel)
        {
            // The firmware version is read from the runtime root's property bag, not from the
            // panel, so every panel in one runtime gets the same answer.
            return fpaPanel.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>(FireModelDefinitions.FirmwareVersionFpa) ==
                FireModelDefinitions.FirmwareVersionFpaLegacy;
        }

        public static bool IsAvenarPanel(Node panel)
        {
            return IsAvenarPanel(panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty));
        }

        public static bool IsAvenarPanel(string panelType)
        {
            // Matching ignores case. A null panelType would throw on the Equals call, so callers
            // must pass a set type.
            return panelType.Equals("AvenarCompactFirePanel", StringComparison.OrdinalIgnoreCase) ||
                   panelType.Equals("AvenarModularFirePanel", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsFpaPanel(Node panel)
        {
            return IsFpaPanel(panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty));
        }

        public static bool IsFpaPanel(string panelType)
        {
            return panelType.Equals("LoopFirePanel", StringComparison.OrdinalIgnoreCase) ||
                   panelType.Equals("ModularFirePanel", StringComparison.OrdinalIgnoreCase) ||
                   panelType.Equals("ModularFirePanelPreconfigured", StringComparison.OrdinalIgnoreCase);
        }

        public static List<Node> GetAllPanels(Node system, int panelToSystemId)
        {
            return GetChildrenNodes(system, panelToSystemId);
        }

        public static List<Node> GetChildrenNodes(Node parent, int connectionId)
        {
            // The result is always a new list, so callers can change it without touching the
            // connection. A missing connection gives an empty list.
            if (parent.Connections.TryGetValue(connectionId, out Connection connection))
            {
                return connection.Nodes.ToList();
            }

            return new List<Node>();
        }

        public static bool IsNetworkablePanel(Node panel)
        {
            bool hasRaw = panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "LoopFirePanel");
            bool hasUnlicensedCompactPanel = panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty,
                                                 "AvenarCompactFirePanel") &&
                                             panel.PropertyBag.PropertyEquals(FireModelDefinitions.PremiumLicenseProperty, false);

            // Only LoopFirePanel, and AvenarCompactFirePanel whose premium license property is
            // false, are not networkable. For example, a licensed AvenarCompactFirePanel or a
            // ModularFirePanel returns true.
            return !hasRaw && !hasUnlicensedCompactPanel;
        }
    }
}
