namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Offers each value as is; its display name is the localized text of the value's key.
    /// </summary>
    public class PossibleValuesHandler : IPossibleValuesHandler
    {
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;

        public PossibleValuesHandler(ILocalizationService localizationService, ILanguageService languageService)
        {
            _localizationService = localizationService;
            _languageService = languageService;
        }

        public virtual IEnumerable<PossibleValue> GetPossibleValues(Node node, PropertyDefinition propertyDefinition, object[] values)
        {
            return values.Select(v => new PossibleValue
            {
                Value = v,
                DisplayNameProvider = new DisplayNameProvider(_localizationService, _languageService, GetKey(propertyDefinition, v))
            }).ToList();
        }

        protected virtual string GetKey(PropertyDefinition propertyDefinition, object value)
        {
            return value?.ToString();
        }
    }
}
