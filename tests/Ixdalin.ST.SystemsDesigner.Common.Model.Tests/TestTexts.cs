using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Tests
{
    /// <summary>
    /// Texts for the tests: the text of a key is "[language]key".
    /// </summary>
    internal class TestTexts : ILocalizationService, ILanguageService
    {
        public event EventHandler LanguageChangeEvent { add { } remove { } }

        public string SystemLanguage { get; set; } = "en";

        public List<KeyValuePair<string, string>> SupportedLanguages { get; } = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("en", "English") };

        public KeyValuePair<string, string> CurrentLanguage { get; set; } = new KeyValuePair<string, string>("en", "English");

        KeyValuePair<string, string> ILanguageService.SystemLanguage => CurrentLanguage;

        public string this[string key] => GetValue(key);

        public string GetValue(string key) => GetValue(SystemLanguage, key);

        public string GetValue(string languageCode, string key) => "[" + languageCode + "]" + key;

        public bool TryGet(string key, out string value) => TryGet(SystemLanguage, key, out value);

        public bool TryGet(string languageCode, string key, out string value)
        {
            value = GetValue(languageCode, key);
            return true;
        }
    }
}
