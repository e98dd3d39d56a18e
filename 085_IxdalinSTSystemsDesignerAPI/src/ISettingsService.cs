/*
 * Contract for reading the language code the application is configured to use.
 */
namespace Ixdalin.ST.SystemsDesigner.API
{
    public interface ISettingsService
    {
        string GetLanguage();
    }
}
