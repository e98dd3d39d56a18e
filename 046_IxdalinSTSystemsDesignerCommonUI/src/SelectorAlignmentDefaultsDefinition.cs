/*
 * Provides a selector-alignment setting whose choices are the ContentAlignment enum values. Each
 * value is kept as the enum itself and shown through a display name built from a fixed prefix plus
 * the member name.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class SelectorAlignmentDefaultsDefinition : PropertyDefaultsDefinition
    {
        private const string AlignmentPrefix = "SelectorAlignment";

        public SelectorAlignmentDefaultsDefinition(ILocalizationService localizationService, ILanguageService languageService, IPropertyDefaultsStorage storage, string id, string optionsTemplate, string optionsLocation, object defaultValue, string displayValue)
            : base(localizationService, languageService, storage, id, optionsTemplate, optionsLocation, defaultValue, null, displayValue)
        {
            // Enum.GetValues returns a ContentAlignment[] array, so this cast succeeds. The values
            // come back ordered by their underlying numbers.
            var values = Enum.GetValues(typeof(ContentAlignment)) as IEnumerable<ContentAlignment>;

            this.PossibleValues.Clear();
            // A member named X gets the display key "SelectorAlignmentX".
            this.PossibleValues.AddRange(values.Select(s => new PossibleValue { Value = s, DisplayNameProvider = new DisplayNameProvider(localizationService, languageService, $"{AlignmentPrefix}{s.ToString()}") }));
        }
    }
}
