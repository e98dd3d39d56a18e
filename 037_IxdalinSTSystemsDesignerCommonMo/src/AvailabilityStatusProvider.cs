/*
 * Produces a product node's availability status, either raw, localized, or wrapped for display.
 * GetAvailabilityStatus asks the portfolio service for the status and lets a node attribute
 * override it only when that status is exactly "Available". It returns empty when the result is
 * empty or still "Available". TryGetAvailabilityStatusTranslated localizes a non-empty status into
 * the current language, and GetAvailabilityStatusTranslatedFormatted wraps it in brackets with a
 * trailing space.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class AvailabilityStatusProvider : IAvailabilityStatusProvider
    {
        private const string StatusForAvailable = "Available";

        private const string StatusOverrideAttributeName = "OverrideAvailabilityStatus";

        private const string FormatToDisplayBom = "[{0}] ";

        private readonly int _overrideAvailabilityStatusAttributeId;

        private readonly ILanguageService _languageService;

        private readonly ILocalizationService _localizationService;

        private readonly IPortfolioService _portfolioService;

        public AvailabilityStatusProvider(IModelHelper modelHelper, ILocalizationService localizationService, ILanguageService languageService, IPortfolioService portfolioService)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);

            // The attribute id is resolved once here so that each lookup uses the integer
            // directly; modelHelper is needed only during construction and is not kept.
            this._overrideAvailabilityStatusAttributeId =
                modelHelper.GetAttributeId(StatusOverrideAttributeName);

            this._localizationService = localizationService;

            this._languageService = languageService;

            this._portfolioService = portfolioService;
        }

        public string GetAvailabilityStatusTranslatedFormatted(Node node)
        {
            if (this.TryGetAvailabilityStatusTranslated(node, out string translatedStatus))
            {
                // A localized status "X" becomes "[X] "; when there is no status to show, an empty
                // string is returned instead.
                return string.Format(FormatToDisplayBom, translatedStatus);
            }

            return string.Empty;
        }

        public bool TryGetAvailabilityStatusTranslated(Node node, out string statusLocalized)
        {
            statusLocalized = string.Empty;

            string status = this.GetAvailabilityStatus(node);

            if (!string.IsNullOrEmpty(status))
            {
                // This is reached only for a non-empty status, so an available node yields false
                // and an empty out value.
                statusLocalized = this._localizationService.GetValue(this._languageService.CurrentLanguage.Key, status);

                return true;
            }

            return false;
        }

        public string GetAvailabilityStatus(Node node)
        {
            ArgumentChecker.ThrowIfNull(() => node);

            // The node must be non-null; its ProductInfo is also read without a null check.
            string status = this._portfolioService.GetAvailabilityStatus(node.ProductInfo);

            // retrieve override status
            if (status.Equals(StatusForAvailable, StringComparison.Ordinal) &&
                node.ProductInfo.Attributes.TryGet(this._overrideAvailabilityStatusAttributeId, out string overrideStatus))
            {
                // This replaces only a status that matches "Available" exactly, with ordinal
                // case-sensitive comparison; an override that is itself empty or "Available" still
                // ends as an empty result below.
                status = overrideStatus;
            }

            // status Available is shown as empty
            if (string.IsNullOrEmpty(status) || status.Equals(StatusForAvailable, StringComparison.Ordinal))
            {
                return string.Empty;
            }

            return status;
        }
    }
}
