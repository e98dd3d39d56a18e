/*
 * Keeps the firmware warnings in the error register in step with the mix of panel families in the
 * model. A change to either firmware version property, to a panel type, or to a panel or keypad
 * connection leads to ValidErrorMessages. That method removes both firmware warnings from the
 * evaluated node, then walks every panel and its keypads. Only when it finds both Avenar and FPA
 * elements does it register a warning again, one for each firmware condition that holds. The two
 * element flags are shared scratch state: HasMixPanels resets them and the check methods fill
 * them, so they only mean something within one evaluation.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class FirmwareChangesHandler : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
    {
        /// <summary>
        /// Interface id passed to KeypadHelper.GetAllKeypads to find the keypads attached to one
        /// panel.
        /// </summary>
        private readonly int _panelInterfaceToPanelId;
        private readonly IModelErrorRegister _modelErrorRegister;
        /// <summary>
        /// Interface id passed to PanelHelper.GetAllPanels to list the panels of a system.
        /// </summary>
        private readonly int _panelToSystemId;
        /// <summary>
        /// CheckPanel and CheckKeypads only ever set these to true, and HasMixPanels clears both
        /// before each walk.
        /// </summary>
        private bool _systemHasFpaElements;
        private bool _systemHasAvenarElements;
        public FirmwareChangesHandler(IRuntimeChangeController runtimeChange, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper)
        {
            _modelErrorRegister = modelErrorRegister;


            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionAvenar, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);

            // This local holds the PanelInterfaceToPanel id and is used only for the subscription
            // below, so keypad connection changes also re-run the check.
            int panelInterfaceToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
            _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            runtimeChange.SubscribeConnectionChanged(panelInterfaceToSystemId, this);
            runtimeChange.SubscribeConnectionChanged(_panelToSystemId, this);

            _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            _panelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // A panel type lives on a panel node, so a type change re-checks the whole model from
            // the runtime root. A firmware version change is checked on the node that carries it,
            // which is the node FirmwareHelper then reads.
            Node root = change.PropertyId.Equals(FireModelDefinitions.PanelTypeProperty, StringComparison.Ordinal)
                ? change.Node.RuntimeContext.Runtime.Root
                : change.Node;
            ValidErrorMessages(root);
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            Node system = change.Node.RuntimeContext.Runtime.Root;
            ValidErrorMessages(system);
        }

        /// <summary>
        /// True only when at least one element of each family exists. One Avenar panel with one FPA
        /// keypad gives true, two Avenar panels give false, and a system with no panels gives
        /// false.
        /// </summary>
        private bool HasMixPanels(Node system)
        {
            _systemHasFpaElements = false;
            _systemHasAvenarElements = false;
            CheckPanelsKeypads(system);

            return _systemHasFpaElements && _systemHasAvenarElements;
        }

        private void ValidErrorMessages(Node system)
        {
            // Clearing first makes a warning from an earlier mixed state disappear once the mix or
            // the firmware setting no longer calls for it.
            _modelErrorRegister.Unregister(system, FireModelDefinitions.FirmwareVersionFpa);
            _modelErrorRegister.Unregister(system, FireModelDefinitions.FirmwareVersionAvenar);

            if (HasMixPanels(system))
            {
                if (FirmwareHelper.IsSystemLatestForAvenarPanels(system))
                {
                    ShowErrorMixPanels(system);
                }

                // This check is independent of the one above, so both warnings can be registered
                // together.
                if (FirmwareHelper.IsSystemLegacyForFpaPanels(system))
                {
                    ShowErrorForLegacyFpaPanels(system);
                }
            }
        }

        private void ShowErrorMixPanels(Node node)
        {
                string message = string.Format(Resources.FirmwareMixPanels);

                // Keyed by FirmwareVersionAvenar as both property and id, which is the key the
                // Unregister call in ValidErrorMessages removes.
                _modelErrorRegister.Register(node, FireModelDefinitions.FirmwareVersionAvenar, FireModelDefinitions.FirmwareVersionAvenar, message, ErrorTypes.DistributedModel | ErrorTypes.Warning, null);
        }

        private void ShowErrorForLegacyFpaPanels(Node node)
        {
                var message = string.Format(Resources.FirmwareWarningMessage, Resources.FirmwareVersionLabelVersion, Resources.FirmwareVersionFpaLatest);
                _modelErrorRegister.Register(node, FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpa, message, ErrorTypes.DistributedModel | ErrorTypes.Warning, null);
        }
        
        private void CheckPanelsKeypads(Node system)
        {
            foreach (var panel in PanelHelper.GetAllPanels(system, _panelToSystemId))
            {
                CheckPanel(panel);
                CheckKeypads(panel);
            }
        }

        private void CheckPanel(Node panel)
        {
            var type = panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);

            // The else-if order means a type that both helpers accept counts only as Avenar, and a
            // type neither accepts leaves the flags unchanged.
            if (PanelHelper.IsAvenarPanel(type))
            {
                _systemHasAvenarElements = true;
            }
            else if (PanelHelper.IsFpaPanel(type))
            {
                _systemHasFpaElements = true;
            }

        }

        private void CheckKeypads(Node panel)
        {
            foreach (var keypad in KeypadHelper.GetAllKeypads(panel, _panelInterfaceToPanelId))
            {
                if (KeypadHelper.IsAvenarKeypad(keypad))
                {
                    _systemHasAvenarElements = true;
                }

                else if (KeypadHelper.IsFpaKeypad(keypad))
                {
                    _systemHasFpaElements = true;
                }
            }
        }

    }
}
