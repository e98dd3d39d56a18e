/*
 * Gets tender text and its comment for a node through the providers the factory picks for it,
 * always using the current language's key.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class TenderTextService : ITenderTextService
    {
        private readonly ITenderTextDataProvidersFactory _tenderTextProviders;
        private readonly ILanguageService _languageService;

        public TenderTextService(ITenderTextDataProvidersFactory tenderTextProviders, ILanguageService languageService)
        {
            _tenderTextProviders = tenderTextProviders;
            _languageService = languageService;
        }

        public string GetTenderTextSubheading(Node node)
        {
            // Builds the whole tender text just to read its subheading.
            return GetTenderText(node).Subheading;
        }

        public FormattedText GetTenderText(Node node)
        {
            // The provider is chosen per node on each call; nothing is cached here.
            ITenderTextProvider tenderTextProvider = _tenderTextProviders.GetTenderTextProvider(node);
            return tenderTextProvider.GetTenderText(node, _languageService.CurrentLanguage.Key);
        }

        public FormattedText GetTenderTextComment(Node node)
        {
            ITenderTextCommentProvider tenderTextCommentProvider = _tenderTextProviders.GetCommentProvider(node);
            // Returns null when the factory finds no comment provider.
            return tenderTextCommentProvider?.GetTenderTextComment(node, _languageService.CurrentLanguage.Key);
        }
    }
}
