namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Looks up localized texts by key, in the system language or in a given language.
    /// </summary>
    public interface ILocalizationService
    {
        string SystemLanguage { get; set; }

        string this[string key] { get; }

        string GetValue(string key);

        string GetValue(string languageCode, string key);

        bool TryGet(string key, out string value);

        bool TryGet(string languageCode, string key, out string value);
    }
}
