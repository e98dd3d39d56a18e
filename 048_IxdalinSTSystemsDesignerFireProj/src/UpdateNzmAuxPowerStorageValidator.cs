/*
 * Migrates the auxiliary power source setting of NZM nodes (product id 10) in projects loaded from
 * files at or before version 4.7. ValidateStorage asks the project file handler about the file
 * version, and only when it qualifies does CheckStorage visit each NZM node. A node whose aux
 * power property holds the BCM, Other or FPP value gets an info entry in its Errors list, and then
 * the value is rewritten to the rail value. The storage is changed in place and the same instance
 * is returned.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateNzmAuxPowerStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.7";
        private const int NzmProductId = 10;
        private readonly IProjectFileHandler _projectFileHandler;

        public UpdateNzmAuxPowerStorageValidator(IProjectFileHandler projectFileHandler)
        {
            _projectFileHandler = projectFileHandler;
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            // The out value is discarded; only the boolean result decides whether the migration
            // runs.
            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                CheckStorage(storage);
            }

            return storage;
        }

        private void CheckStorage(Storage storage)
        {
            storage.Nodes.Where(n => n.ProductId == NzmProductId).ToList()
                .ForEach(nzmNode => CheckIfPowerSourceNeedsToBeUpdate(nzmNode));
        }

        private void CheckIfPowerSourceNeedsToBeUpdate(NodeStorage nzmNode)
        {
            var property = nzmNode.PropertyBagStorage.Properties
                .FirstOrDefault(p => p.PropertyId == FireModelDefinitions.AuxPowerSourceProperty);
            // Nodes without the aux power property are skipped, and any other value, including one
            // already set to rail, is left as it is.
            if(property != null)
            {
                if (property.Value.Equals(FireModelDefinitions.AuxPowerBCM) || property.Value.Equals(FireModelDefinitions.AuxPowerOther) ||
                    property.Value.Equals(FireModelDefinitions.AuxPowerFPP))
                {
                    // The message is built before the update because ShowInfoMessage reads the
                    // current value to pick its text. In the other order it would see rail and
                    // take the BCM/FPP branch, naming FPP as the old source.
                    ShowInfoMessage(nzmNode, property);
                    UpdatePowerSource(property);
                }
            }
        }

        private void UpdatePowerSource(PropertyBagStorageProperty property)
        {
            property.Value = FireModelDefinitions.AuxPowerRail;
        }

        private void ShowInfoMessage(NodeStorage node, PropertyBagStorageProperty property)
        {
            string auxPwrSupMessage;
            // Other uses a three-argument format that leaves out the old source name. BCM and FPP
            // use a four-argument format that names it, for example BCM, then rail.
            if (property.Value.Equals(FireModelDefinitions.AuxPowerOther))
            {
                auxPwrSupMessage = string.Format(Resources.PropertyNzmAuxPowerChange, Resources.SpecificSectionAuxPowerSource, 
                    Resources.AuxPowerSource, Resources.AuxPowerRail);
            }
            else
            {
                var powerSrc = property.Value.Equals(FireModelDefinitions.AuxPowerBCM) ? Resources.AuxPowerBCM : Resources.AuxPowerFPP;
                auxPwrSupMessage = string.Format(Resources.PropertyAutoChangeToMessage, Resources.SpecificSectionAuxPowerSource, 
                    Resources.AuxPowerSource, powerSrc, Resources.AuxPowerRail);
            }
            node.Errors.Add(new NodeStorageError {ErrorType = ErrorTypes.ValidationLoadInfo, ErrorMessage = auxPwrSupMessage});
        }
    }
}
