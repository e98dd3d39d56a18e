/*
 * Imports an IFC project that has no panels and no loops. Each unassigned device becomes one
 * distribution input entry carrying only its product CTN and quantity. The list is then checked,
 * mapped and solved by the distribution service, as in the assigned-devices method. Import returns
 * null when Cancel was called before solving finished, and exceptions are rethrown.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using System.Collections.Generic;
using System.Linq;
using IfcDevice = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Device;
using IfcProject = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Project;
using Project = Ixdalin.ST.SystemsDesigner.Common.Projects.Project;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Unassigned devices IFC import method implementation.
    /// Handles the IFC import of a file that has all devices unassigned.
    /// </summary>
    internal class IfcImportUnassignedDevicesMethod : IfcImportMethodBase, IIfcImportMethod
    {
        private readonly IDistributionService _distributionService;
        private readonly ILogger _logger;

        public IfcImportUnassignedDevicesMethod(ILogger logger, IDistributionService distributionService, ILocalizationService localizationService, IModelHelper modelHelper, ISystemSettingsValueGetter defaultValueProvider) : base(localizationService, modelHelper, defaultValueProvider)
        {
            _logger = logger;
            _distributionService = distributionService;
        }

        /// <inheritdoc />
        public bool CanHandle(IfcProject ifcProject)
        {
            bool containsPanels = ifcProject.System.Panels.Any();
            bool containsLoops = ifcProject.System.Loops.Any();

            // The result is true only when both the panel and loop collections are empty, even if
            // there are no unassigned devices; such a project then fails validation with the
            // missing-devices message.
            return !containsPanels && !containsLoops;
        }

        /// <inheritdoc />
        public Project Import(IfcProject ifcProject)
        {
            _logger.Info("Start of the IFC import method - Unassigned devices.");

            Project project = null;
            // The flag is cleared so that an earlier cancel does not discard this result.
            WasCanceled = false;
            try
            {
                IEnumerable<DistributionIfcInputDevice> inputDevices = GetAllIfcDevices(ifcProject);
                ValidateDeviceInput(inputDevices);
                DistributionInput distributionInput = MapInputFromIfcToDistribution(inputDevices, ifcProject.Name);
                project = _distributionService.Solve(distributionInput);

            }
            catch (System.Exception)
            {
                // Exceptions from product lookup, validation or solving reach the caller
                // unchanged.
                project?.LifetimeScopeHandler.Dispose();
                throw;
            }

            _logger.Info("End of the IFC import method - Unassigned devices.");

            return WasCanceled ? null : project;
        }

        private IEnumerable<DistributionIfcInputDevice> GetAllIfcDevices(IfcProject ifcProject)
        {
            // The Select is never materialized, so ValidateDeviceInput and the JSON copy in
            // MapInputFromIfcToDistribution each enumerate it, calling RetrieveProductInfo again
            // on every pass. Entries leave Id, ParentId and GivenName at their defaults, and a
            // non-numeric product id yields an empty CTN that validation rejects.
            return ifcProject.System.Unassigned.Select(device =>
            {
                var productInfo = RetrieveProductInfo(device);
                return new DistributionIfcInputDevice
                {
                    PrimaryProductCtn = productInfo?.Ctn ?? string.Empty,
                    Quantity = device.Quantity
                };
            });
        }
    }
}
