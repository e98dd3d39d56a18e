/*
 * Property formatter that turns a cross-section value into localized text for a given language
 * code.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class CrossSectionFormatter : IPropertyFormatter
    {
        private readonly ILocalizationService _localizationService;

        public CrossSectionFormatter(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            // The explicit cast throws InvalidCastException if the property holds anything other
            // than a CrossSectionValue.
            var crosssection = (CrossSectionValue) value;

            return crosssection.ToLocalize(_localizationService, languageCode);
        }
    }
}
