using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Display name provider for node title with CTN
    /// </summary>
    public class DisplayAspectValueProvider : IDisplayNameProvider
    {
        /// <summary>
        /// Exactly one source is set: a product and property id, or a fixed values dictionary. The
        /// product source replaces _values on every lookup.
        /// </summary>
        private readonly ProductInfo _productInfo;

        private readonly ITaxonomyPropertyHelper _taxonomyPropertyHelper;
        private readonly bool _isUpper;
        private Dictionary<string, string> _values;

        private readonly string _propertyId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayAspectValueProvider" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="languageService">The language service.</param>
        /// <param name="productInfo">The product info.</param>
        /// <param name="taxonomyPropertyHelper">The taxonomy property helper.</param>
        /// <param name="propertyId">Id of the property.</param>
        /// <param name="isUpper">if set to <c>true</c> [is upper].</param>
        public DisplayAspectValueProvider(ILocalizationService localizationService, ILanguageService languageService, ProductInfo productInfo, ITaxonomyPropertyHelper taxonomyPropertyHelper, string propertyId, bool isUpper = false)
        {
            this.LanguageService = languageService;
            this.LocalizationService = localizationService;
            this._productInfo = productInfo;
            this._taxonomyPropertyHelper = taxonomyPropertyHelper;
            this._propertyId = propertyId;
            this._isUpper = isUpper;
        }

        /// <summary>
        /// Sets the dictionary.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="languageService">The language service.</param>
        /// <param name="values">The values dictionary.</param>
        /// <param name="isUpper">if set to <c>true</c> [is upper].</param>
        public DisplayAspectValueProvider(ILocalizationService localizationService, ILanguageService languageService, Dictionary<string, string> values, bool isUpper = false)
        {
            this.LanguageService = languageService;
            this.LocalizationService = localizationService;
            this._values = values;
            this._isUpper = isUpper;
        }

        /// <summary>
        /// Gets the language service.
        /// </summary>
        /// <value>
        /// The language service.
        /// </value>
        public ILanguageService LanguageService { get; }

        /// <summary>
        /// Gets the localization service.
        /// </summary>
        /// <value>
        /// The localization service.
        /// </value>
        public ILocalizationService LocalizationService { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <returns>Display name based on system language.</returns>
        public string DisplayName => this.GetDisplayName(this.LanguageService.SystemLanguage.Key);

        /// <summary>
        /// Gets the display name by the given language code.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>Display name based on given language.</returns>
        public string GetDisplayName(string language)
        {
            if (this._productInfo != null)
            {
                // The property id is expected to look like "Taxonomy_X_Y"; after the prefix it is
                // split on '_' and index 1 is taken. For example, "Taxonomy_A_Color" gives
                // "Color", and an id with no second part throws.
                string property = this._propertyId.Substring("Taxonomy_".Length).Split('_')[1];
                // First throws if no aspect matches the resolved id.
                this._values = this._productInfo.Taxonomy.Aspects.First(a => a.AspectId == this.GetAspectIdByProperty(property)).ValueDisplays;
            }
            // An unknown language falls back to the first value in the dictionary; an empty
            // dictionary throws.
            return this.ToUpper(this._values.ContainsKey(language) ? this._values[language] : this._values.Values.First());
        }

        private string ToUpper(string value)
        {
            if (!this._isUpper)
            {
                return value;
            }

            // The current culture is used here, so the casing can differ from the culture of the
            // requested language.
            return value.ToUpper(CultureInfo.CurrentCulture);
        }

        private string GetAspectIdByProperty(string property)
        {
            // Without a helper, the property name itself is used as the aspect id.
            if (this._taxonomyPropertyHelper == null)
            {
                return property;
            }

            return this._taxonomyPropertyHelper.GetAspectIdByProperty(this._productInfo, property);
        }
    }
}
