namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Offers yes/no values; the display name of each is the text of the key "&lt;value&gt;" ("True", "False").
    /// </summary>
    public class PossibleBooleanValuesHandler : PossibleValuesHandler
    {
        public PossibleBooleanValuesHandler(ILocalizationService localizationService, ILanguageService languageService)
            : base(localizationService, languageService)
        {
        }

        protected override string GetKey(PropertyDefinition propertyDefinition, object value)
        {
            return value is bool b ? (b ? "True" : "False") : base.GetKey(propertyDefinition, value);
        }
    }
}
