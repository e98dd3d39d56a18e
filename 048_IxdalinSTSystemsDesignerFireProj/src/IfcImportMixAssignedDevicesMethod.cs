/*
 * Imports an IFC project whose devices sit under loops and panels by flattening that tree into one
 * distribution input list. Each loop and panel becomes a quantity-1 entry, and each device points
 * to its container through ParentId. Import resets the cancel flag, builds the list, checks it
 * with the base class, maps it to a DistributionInput and hands it to the distribution service. It
 * returns null if Cancel was called meanwhile and rethrows any failure.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using IfcDevice = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Device;
using IfcProject = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Project;
using Project = Ixdalin.ST.SystemsDesigner.Common.Projects.Project;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Assigned devices IFC import method implementation.
    /// Handles the IFC import of a file that has devices assigned to loops.
    /// </summary>
    internal class IfcImportMixAssignedDevicesMethod : IfcImportMethodBase, IIfcImportMethod
    {
        private readonly IDistributionService _distributionService;
        private readonly ILogger _logger;
        private readonly ISpecialCharactersValidation _specialCharactersValidation;

        public IfcImportMixAssignedDevicesMethod(ILogger logger, IDistributionService distributionService, ILocalizationService localizationService, IModelHelper modelHelper, ISystemSettingsValueGetter defaultValueProvider, ISpecialCharactersValidation specialCharactersValidation) : base(localizationService, modelHelper, defaultValueProvider)
        {
            _logger = logger;
            _distributionService = distributionService;
            _specialCharactersValidation = specialCharactersValidation;
        }

        /// <inheritdoc />
        public bool CanHandle(IfcProject ifcProject)
        {
            // A project is accepted when it has any top-level loops or any panels. This is the
            // exact complement of the unassigned-devices method's CanHandle, so every project is
            // accepted by one of the two.
            bool containsLoops = ifcProject.System.Loops.Any();
            bool containsPanels = ifcProject.System.Panels.Any();

            bool containsPanelsWhichContainsDevices = ifcProject.System.Panels.Any(c => c.Devices.Any());

            return containsLoops || containsPanels || containsPanelsWhichContainsDevices;
        }

        /// <inheritdoc />
        public Project Import(IfcProject ifcProject)
        {
            _logger.Info("Start of the IFC import method - Unassigned devices.");

            Project project = null;
            // The flag is reset so that a cancel from an earlier import does not turn this result
            // into null.
            WasCanceled = false;
            try
            {
                var inputDevices = GetAllIfcDevices(ifcProject);
                ValidateDeviceInput(inputDevices);
                var distributionInput = MapInputFromIfcToDistribution(inputDevices, ifcProject.Name);
                project = _distributionService.Solve(distributionInput);
            }
            catch (System.Exception)
            {
                project?.LifetimeScopeHandler.Dispose();
                throw;
            }

            _logger.Info("End of the IFC import method - Unassigned devices.");

            return WasCanceled ? null : project;
        }

        /// <summary>
        /// In the returned list, containers come first and all devices follow in this order:
        /// unassigned devices, top-level loop devices, then for each panel its own devices followed
        /// by its loops' devices. For example, one panel P holding loop L with two devices gives [P
        /// (parent empty), L (parent P), d1 (parent L), d2 (parent L)].
        /// </summary>
        private List<DistributionIfcInputDevice> GetAllIfcDevices(IfcProject ifcProject)
        {
            List<DistributionIfcInputDevice> distPanelLoops = new List<DistributionIfcInputDevice>();
            List<DistributionIfcInputDevice> distDevices = new List<DistributionIfcInputDevice>();

            // Unassigned devices get Guid.Empty as their parent, the same value used for top-level
            // loops and panels.
            distDevices.AddRange(GetDevicesFromParent(Guid.Empty, ifcProject.System.Unassigned.Cast<IfcDevice>().ToList()));

            ifcProject.System.Loops.ForEach(ifcLoop =>
            {
                string loopName = _specialCharactersValidation.RemoveSpecialCharacters(ifcLoop.Name);
                // A top-level loop is entered as a fixed loop product CTN with quantity 1, named
                // after the loop with special characters removed.
                DistributionIfcInputDevice distLoop = MapDevice("LSN 0300 A", 1, loopName, Guid.Empty);

                distPanelLoops.Add(distLoop);
                distDevices.AddRange(GetDevicesFromParent(distLoop.Id, ifcLoop.Devices.Cast<IfcDevice>().ToList()));
            });

            ifcProject.System.Panels.ForEach(IfcPanel =>
            {
                string panelName = _specialCharactersValidation.RemoveSpecialCharacters(IfcPanel.Name);
                // A panel uses the fixed CTN "_PanelSystem", and its Id is captured so that the
                // panel's own devices and loops can reference it.
                DistributionIfcInputDevice distPanel = MapDevice("_PanelSystem", 1, panelName, Guid.Empty);

                distPanelLoops.Add(distPanel);
                distDevices.AddRange(GetDevicesFromParent(distPanel.Id, IfcPanel.Devices.Cast<IfcDevice>().ToList()));

                IfcPanel.Loops.ForEach(IfcLoop =>
                {
                    string loopName = _specialCharactersValidation.RemoveSpecialCharacters(IfcLoop.Name);
                    // Loops inside a panel are parented to the panel entry rather than to
                    // Guid.Empty.
                    DistributionIfcInputDevice distLoop = MapDevice("LSN 0300 A", 1, loopName, distPanel.Id);

                    distPanelLoops.Add(distLoop);
                    distDevices.AddRange(GetDevicesFromParent(distLoop.Id, IfcLoop.Devices.Cast<IfcDevice>().ToList()));
                });
            });

            distPanelLoops.AddRange(distDevices);

            return distPanelLoops;
        }

        private static DistributionIfcInputDevice MapDevice(string ctn, int quantity, string name, Guid parentId)
        {
            // A fresh Guid per call means ids differ between imports and only link entries within
            // one list.
            Guid id = Guid.NewGuid();

            return new DistributionIfcInputDevice
            {
                PrimaryProductCtn = ctn,
                Quantity = quantity,
                GivenName = name,
                Id = id,
                ParentId = parentId
            };
        }

        private IEnumerable<DistributionIfcInputDevice> GetDevicesFromParent(Guid parentId, ICollection<IfcDevice> parentList)
        {
            // The Select is lazy, but AddRange enumerates it at once, so product lookup errors
            // surface while the list is being built. Devices get an empty name, and an empty CTN
            // when their product id is not numeric.
            return parentList
                .Select(device =>
                {
                    return MapDevice(RetrieveProductInfo(device)?.Ctn ?? string.Empty, device.Quantity, string.Empty,
                        parentId);
                });
        }
    }
}
