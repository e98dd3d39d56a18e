/*
 * Renders an object as text in a given language through an ILocalizationService.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ILocalizable
    {
        string ToLocalize(ILocalizationService localizationService, string language);
    }
}
