/*
 * Provides the application-language setting, building its choices from a culture-code-to-text
 * dictionary and listing them in order of localized display name. After the base class accepts a
 * new value, the value is compared with the running culture's name. An error entry keyed by this
 * class's name is registered while they differ and removed once they match.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class ApplicationLanguageDefaultsDefinition : PropertyDefaultsDefinition
    {
        private readonly IErrorRegistry _errorRegister;

        public ApplicationLanguageDefaultsDefinition(ILocalizationService localizationService, ILanguageService languageService, IPropertyDefaultsStorage storage, IErrorRegistry errorRegister, string id, string optionsTemplate, string optionsLocation, object defaultValue, string displayValue, Dictionary<string, string> languages)
            : base(localizationService, languageService, storage, id, optionsTemplate, optionsLocation, defaultValue, null, displayValue)
        {
            this._errorRegister = errorRegister;

            // The base constructor is passed null for possible values, so the list is refilled
            // here. Each dictionary key becomes the stored value, and each dictionary value is
            // handed to a DisplayNameProvider.
            this.PossibleValues.Clear();
            this.PossibleValues.AddRange(languages.Select(l => new PossibleValue {  Value = l.Key, DisplayNameProvider = new DisplayNameProvider(localizationService, languageService, l.Value) }));
            // ToList materializes the sorted copy before the list is cleared; a deferred query
            // would otherwise enumerate the emptied list and add nothing back.
            var sortedValues = this.PossibleValues.OrderBy(v => v.DisplayNameProvider.DisplayName).ToList();
            this.PossibleValues.Clear();
            this.PossibleValues.AddRange(sortedValues);
        }

        protected override bool SetValue(object value)
        {
            bool retval = base.SetValue(value);

            if (retval)
            {
                // The value is expected to be a culture name string. For example, storing "de-DE"
                // while running under "en-US" registers the message, and storing "en-US" later
                // unregisters it.
                if (CultureInfo.CurrentCulture.Name == (string)value)
                {
                    this._errorRegister.Unregister(nameof(ApplicationLanguageDefaultsDefinition));
                }
                else
                {
                    this._errorRegister.Register(nameof(ApplicationLanguageDefaultsDefinition), Resources.LanguageSettingsChanged);
                }
            }

            return retval;
        }
    }
}
