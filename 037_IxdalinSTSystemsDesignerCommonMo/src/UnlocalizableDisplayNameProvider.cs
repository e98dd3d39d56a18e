namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Display name of a value that the user typed (e.g. a zone name): shown as it is, in every
    /// language.
    /// </summary>
    public class UnlocalizableDisplayNameProvider : IDisplayNameProvider
    {
        private readonly object _value;

        public UnlocalizableDisplayNameProvider(ILocalizationService localizationService, ILanguageService languageService, object value)
        {
            LocalizationService = localizationService;
            LanguageService = languageService;
            _value = value;
        }

        public ILanguageService LanguageService { get; }

        public ILocalizationService LocalizationService { get; }

        public string DisplayName => GetDisplayName(null);

        public string GetDisplayName(string language)
        {
            return _value?.ToString();
        }
    }
}
