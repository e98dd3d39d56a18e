namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A user option whose value is validated (e.g. kept in a range) before it is stored.
    /// </summary>
    public class ValidatedPropertyDefaultsDefinition : PropertyDefaultsDefinition
    {
        private readonly IStaticValuesValidator _validator;

        public ValidatedPropertyDefaultsDefinition(
            ILocalizationService localizationService,
            ILanguageService languageService,
            IPropertyDefaultsStorage storage,
            string id,
            string optionsTemplate,
            string optionsLocation,
            object defaultValue,
            IStaticValuesValidator validator,
            string displayName)
            : base(localizationService, languageService, storage, id, optionsTemplate, optionsLocation, defaultValue, null, displayName)
        {
            _validator = validator;
        }

        protected override bool SetValue(object value)
        {
            _validator?.ValidateValue(ref value);
            var changed = base.SetValue(value);
            if (!changed)
            {
                // the entered value was replaced: show the stored one again
                RaisePropertyChanged(nameof(Value));
            }

            return changed;
        }
    }
}
