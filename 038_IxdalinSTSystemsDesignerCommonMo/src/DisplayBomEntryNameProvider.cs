using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Display name provider for Node with CTN
    /// </summary>
    public class DisplayBomEntryNameProvider : IDisplayNameProvider
    {
        private readonly IProductNameHander _productNameHander;
        private readonly Node _node;
        private readonly bool _isCategorySelected;
        private readonly IPortfolioService _portfolioService;
        private readonly string _language;
        private readonly IAvailabilityStatusProvider _availabilityStatusProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayBomEntryNameProvider" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="languageService">The language service.</param>
        /// <param name="productNameHander">The product name handler.</param>
        /// <param name="node">The node.</param>
        /// <param name="isCategorySelected">if set to <c>true</c> [is category selected].</param>
        /// <param name="portfolioService"><see cref="IPortfolioService"/> instance to access portfolio</param>
        /// <param name="availabilityStatusProvider">The AvailabilityStatusProvider.</param>
        /// <param name="language">The language.</param>
        public DisplayBomEntryNameProvider(ILocalizationService localizationService, ILanguageService languageService, IProductNameHander productNameHander, Node node, bool isCategorySelected, IPortfolioService portfolioService, IAvailabilityStatusProvider availabilityStatusProvider, string language = null)
        {
            ArgumentChecker.ThrowIfNullFast(languageService);
            this._productNameHander = productNameHander;
            this.LanguageService = languageService;
            this.LocalizationService = localizationService;
            this._isCategorySelected = isCategorySelected;
            this._node = node;
            this._portfolioService = portfolioService;
            this._availabilityStatusProvider = availabilityStatusProvider;
            // A null language falls back to the system language once, when the object is built;
            // later language changes do not affect DisplayName.
            this._language = language ?? languageService.SystemLanguage.Key;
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
        public string DisplayName => this.GetDisplayName(this._language);

        /// <summary>
        /// Gets the display name by the given language code.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>Display name based on given language.</returns>
        public string GetDisplayName(string language)
        {
            // A selected category shows the brief name; otherwise the full name is shown.
            var bomEntryName = this._isCategorySelected ? this._productNameHander.GetBriefName(this._node, language) :
                this._productNameHander.GetFullName(this._node, language);
            var isAvailable = this._portfolioService.IsAvailable(this._node, this._node.ProductInfo);
            var availabilityStatusPrefix = isAvailable ? string.Empty : Resources.BomNotAvailablePrefix + " ";
            // An available product gets the formatted availability status put in front of its
            // name. An unavailable one gets only the not-available resource text and a space,
            // never both.
            return isAvailable ? this._availabilityStatusProvider.GetAvailabilityStatusTranslatedFormatted(this._node) + bomEntryName : availabilityStatusPrefix + bomEntryName;
        }
    }
}
