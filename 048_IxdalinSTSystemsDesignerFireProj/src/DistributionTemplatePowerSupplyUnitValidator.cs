/*
 * Rewrites device auxiliary power source values when importing distribution templates older than a
 * given version. The constructor picks the import handler whose runtime type name is
 * DistributionImportHandler. ValidateTemplateContent uses that handler to compare the template's
 * version. It then replaces each device value that matches the old label, ignoring case, with the
 * English text for the AuxPowerFPP localization key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Validates and updates values of "External power supply unit" in Distribution Excel
    /// </summary>
    public class DistributionTemplatePowerSupplyUnitValidator : IDistributionTemplateValidator
    {
        // Version until value of "External power supply unit" needs to be validated as external power source
        private const string VersionUntilNeedsValidation = "2.6";
        private const string OldAuxPowerSourceName = "External power supply unit";
        private readonly ILocalizationService _localizationService;
        private readonly IProjectImportHandler _distributionImportHandler;

        public DistributionTemplatePowerSupplyUnitValidator(IEnumerable<IProjectImportHandler> projectImportHandlerList,
            ILocalizationService localizationService)
        {
            // The match is on type name only, and FirstOrDefault yields null when no handler in
            // the list has that name.
            _distributionImportHandler =
                projectImportHandlerList.FirstOrDefault(z => z.GetType().Name == "DistributionImportHandler");
            _localizationService = localizationService;
        }

        public DistributionExcelInput ValidateTemplateContent(DistributionExcelInput distributionExcelInput)
        {
            if (_distributionImportHandler.IsTemplateFileOlderThanVersion(VersionUntilNeedsValidation,
                distributionExcelInput.About.Version))
            {
                // The device list is edited in place and the same input object is returned;
                // devices whose value is null are left as they are.
                distributionExcelInput.Devices.ForEach(d =>
                {
                    if (d.AuxPowerSource != null && d.AuxPowerSource.Equals(OldAuxPowerSourceName, StringComparison.OrdinalIgnoreCase))
                    {
                        d.AuxPowerSource = _localizationService.GetValue("en", "AuxPowerFPP");
                    }
                });
            }

            return distributionExcelInput;
        }
    }
}
