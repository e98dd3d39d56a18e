/*
 * Rewrites an outdated auxiliary power source name in imported distribution templates. When the
 * import handler reports the template as older than VersionUntilNeedsValidation, each device whose
 * AuxPowerSource matches OldAuxPowerSourceName gets the English text for AuxPowerFPP. The input
 * object is changed in place and returned.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class DistributionTemplateFppValidator : IDistributionTemplateValidator
    {
        private const string VersionUntilNeedsValidation = "2.6";
        private const string OldAuxPowerSourceName = "External power supply unit";
        private readonly ILocalizationService _localizationService;
        private readonly IProjectImportHandler _distributionImportHandler;

        public DistributionTemplateFppValidator(IEnumerable<IProjectImportHandler> projectImportHandlerList, ILocalizationService localizationService)
        {
            // The handler is picked by its runtime type name, and the first match in the list is
            // used.
            _distributionImportHandler = projectImportHandlerList.FirstOrDefault(z => z.GetType().Name == "DistributionImportHandler");
            _localizationService = localizationService;
        }

        public DistributionExcelInput ValidateTemplateContent(DistributionExcelInput distributionExcelInput)
        {
            if (_distributionImportHandler.IsTemplateFileOlderThanVersion(VersionUntilNeedsValidation, distributionExcelInput.About.Version))
            {
                distributionExcelInput.Devices.ForEach(d =>
                {
                    // Devices with no power source, or any other name, are left unchanged; the
                    // match ignores case.
                    if (d.AuxPowerSource != null && d.AuxPowerSource.Equals(OldAuxPowerSourceName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        d.AuxPowerSource = _localizationService.GetValue("en", "AuxPowerFPP");
                    }
                });
            }
            return distributionExcelInput;
        }
    }
}
