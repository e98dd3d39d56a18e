/*
 * Classifies a project's panels and their keypads into two families, recorded in
 * SystemHasAvenarElements and SystemHasFpaElements, and provides an insert-or-update helper for
 * firmware version properties. Derived classes must call SaveNodesInStorageAsList before checking
 * keypads, because keypad ids are resolved against that stored list. CheckPanelsKeypads clears
 * both flags, then for each panel classifies its panel-type property and each keypad reached
 * through the panel-interface-to-panel connection. Within one run the flags only change from false
 * to true, so both can end up true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;

#pragma warning disable CS0618
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public abstract class FirmwareVersionStorageValidatorBase
    {
        /// <summary>
        /// Starts empty so GetNode returns null, and keypads are skipped, until a node list is
        /// saved.
        /// </summary>
        private List<NodeStorage> _allNodesInStorage = new();
        protected FirmwareVersionStorageValidatorBase(IProjectFileHandler projectFileHandler,
            IModelHelper modelHelper)
        {
            ProjectFileHandler = projectFileHandler;

            PanelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            PanelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);

            LegacyKeypadIds = new[] { 88, 89, 90, 91, 92, 99, 93, 94, 95, 96, 97, 98, 100, 566, 567, 609 };
        }


        protected IProjectFileHandler ProjectFileHandler { get; }
        protected int PanelToSystemId { get; }
        protected int PanelInterfaceToPanelId { get; }

        protected int[] LegacyKeypadIds { get; }
        protected bool SystemHasAvenarElements { set; get; }
        protected bool SystemHasFpaElements { set; get; }

        protected void SaveNodesInStorageAsList(List<NodeStorage> newNodes)
        {
            // Keeps the caller's list reference, so later changes to that list affect lookups.
            _allNodesInStorage = newNodes;
        }

        protected void CheckPanelsKeypads(List<NodeStorage> panels)
        {
            // Reset here so results of an earlier call do not carry over.
            SystemHasAvenarElements = false;
            SystemHasFpaElements = false;

            foreach (var panel in panels)
            {
                // Yields null when the panel has no panel-type property.
                string panelType = panel.PropertyBagStorage.Properties.FirstOrDefault(p => p.PropertyId == FireModelDefinitions.PanelTypeProperty)?.Value.ToString();
                CheckPanel(panelType);

                CheckKeypads(panel);
            }
        }

        protected void CheckKeypads(NodeStorage panel)
        {
            var keypads = GetAllKeypads(panel);
            foreach (var keypad in keypads)
            {
                var node = GetNode(keypad);
                // Keypad ids with no stored node count toward neither flag.
                if (node is null) { continue; }
                // A product id in LegacyKeypadIds, such as 566, sets the FPA flag; any other
                // product id sets the Avenar flag.
                if (IsLegacyKeypad(node.ProductId))
                {
                    SystemHasFpaElements = true;
                }
                else
                {
                    SystemHasAvenarElements = true;
                }
            }
        }

        protected void CheckPanel(string panelType)
        {
            // A panel type matching neither check leaves both flags unchanged.
            if (PanelHelper.IsAvenarPanel(panelType))
            {
                SystemHasAvenarElements = true;
            }
            else if (PanelHelper.IsFpaPanel(panelType))
            {
                SystemHasFpaElements = true;
            }
        }

        protected int[] GetAllKeypads(NodeStorage panel)
        {
            // Only the first matching connection is used; with none, the panel contributes no
            // keypads.
            return panel.Connections.FirstOrDefault(c => c.InterfaceId == PanelInterfaceToPanelId)?.Nodes 
                   ?? Array.Empty<int>();
        }

        protected void SetFirmwareVersion(List<PropertyBagStorageProperty> properties, string property, string value)
        {
            // Updates the first property with this id in place, otherwise appends one, so repeated
            // calls add no duplicate.
            var busProperty = properties.FirstOrDefault(p => p.PropertyId == property);
            if (busProperty is not null)
            {
                busProperty.Value = value;
                return; 
            }
            properties.Add(new PropertyBagStorageProperty
            {
                PropertyId = property,
                Value = value
            });

        }

        protected bool IsLegacyKeypad(int keypad)
        {
            return LegacyKeypadIds.Contains(keypad);
        }

        protected NodeStorage GetNode(int nodeId)
        {
            return _allNodesInStorage.FirstOrDefault(n => n.NodeId == nodeId);
        }
    }
}
