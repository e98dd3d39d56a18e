/*
 * Migrates the auxiliary power setting on two listed products in older project files. When the
 * project file handler's version check against "4.8" passes, ValidateStorage hands the storage to
 * CheckStorage. CheckStorage picks the nodes whose ProductId is in _flm4ConProductId and passes
 * each one to CheckIfPowerSourceNeedsToBeUpdate. A node whose aux power source property holds
 * AuxPowerFPP3000 gets an Info entry in its Errors list, and the value is then rewritten to
 * AuxPowerLSN in place. The same Storage instance is returned whether or not anything changed.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateFlm4ConAuxPowerStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.8";
        private readonly IProjectFileHandler _projectFileHandler;

        /// <summary>
        /// Product ids whose aux power source is checked; nodes with any other product id are never
        /// touched.
        /// </summary>
        private readonly int[] _flm4ConProductId = {323, 324};

        public UpdateFlm4ConAuxPowerStorageValidator(IProjectFileHandler projectFileHandler)
        {
            _projectFileHandler = projectFileHandler;
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                CheckStorage(storage);
            }

            return storage;
        }

        private void CheckStorage(Storage storage)
        {
            // ToList takes the matching nodes as a list before ForEach visits each of them in
            // turn.
            storage.Nodes.Where(n => _flm4ConProductId.Any(p => p == n.ProductId)).ToList()
                .ForEach(node => { CheckIfPowerSourceNeedsToBeUpdate(node); });
        }

        private void CheckIfPowerSourceNeedsToBeUpdate(NodeStorage flm4conNode)
        {
            var powerSource = flm4conNode.PropertyBagStorage.Properties.FirstOrDefault(p =>
                p.PropertyId == FireModelDefinitions.AuxPowerSourceProperty);
            // Nodes without the aux power property are skipped, and only a value that Equals
            // AuxPowerFPP3000 leads to the message and the rewrite.
            if (powerSource != null && powerSource.Value.Equals(FireModelDefinitions.AuxPowerFPP3000))
            {
                // The Info entry is added before the value is overwritten, so each converted node
                // carries one notice per migration run.
                ShowInfoMessage(flm4conNode);
                UpdatePowerSource(powerSource);
            }
        }

        private void UpdatePowerSource(PropertyBagStorageProperty property)
        {
            property.Value = FireModelDefinitions.AuxPowerLSN;
        }

        private void ShowInfoMessage(NodeStorage node)
        {
            // The section name, property name and new value name come from resources and fill
            // PropertyNzmAuxPowerChange's placeholders in that order.
            var errorMessage = string.Format(Resources.PropertyNzmAuxPowerChange,
                Resources.SpecificSectionAuxPowerSource,
                Resources.AuxPowerSource,
                Resources.AuxPowerLSN);
            node.Errors.Add(new NodeStorageError
            {
                ErrorType = ErrorTypes.Info,
                ErrorMessage = errorMessage
            });
        }
    }
}
