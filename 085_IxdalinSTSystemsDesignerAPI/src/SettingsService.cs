/*
 * Reports the configured language code, read from the "Language" configuration value in this
 * service's own container.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.API
{
    public class SettingsService : ServiceBase, ISettingsService
    {
        private const string DefaultLanguage = "en";
        private const string LanguageConfigParamName = "Language";

        public SettingsService() : base()
        {
        }

        public string GetLanguage()
        {
            var configuration = Container.Resolve<IConfiguration>();
            var culture = configuration.GetValue<string>(LanguageConfigParamName);
            // A missing or empty value falls back to "en", so callers always receive a non-empty
            // code.
            if (string.IsNullOrEmpty(culture))
            {
                culture = DefaultLanguage;
            }

            return culture;
        }
    }
}
