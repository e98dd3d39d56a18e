/*
 * Resolves display names through the localization service; when no text is found, it returns the
 * id followed by "~", so "Title" becomes "Title~".
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model;

internal class LocalizationDisplayNameResolver : IDisplayNameResolver
{
    private readonly ILocalizationService _localizationService;

    public LocalizationDisplayNameResolver(ILocalizationService localizationService)
    {
        _localizationService = localizationService;
    }

    public string GetDisplayName(string nameId)
    {
        return _localizationService[nameId] ?? nameId + "~";
    }
}
