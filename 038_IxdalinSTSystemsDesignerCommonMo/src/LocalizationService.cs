/*
 * Builds a string table for each language from resource managers and answers lookups, returning
 * the key itself when no text exists. The system language's table is built in the constructor. Any
 * other language is built on its first request through TryGet or GetValue and then cached. Each
 * table is filled in priority order: the exact culture, then English, then neutral resources, and
 * finally composite entries formatted from texts already loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class LocalizationService : ILocalizationService
    {
        private readonly IEnumerable<ResourceRegistrator> _registrators;
        private readonly IEnumerable<CombinedTextResource> _combinedResources;
        /// <summary>
        /// Maps a language code to its key-to-text table. A code is added once and its table is
        /// never replaced.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _resource;
        private readonly string _systemLanguageCode;

        public LocalizationService(
            IEnumerable<ResourceRegistrator> registrators,
            ILanguageService languageService,
            IEnumerable<CombinedTextResource> combinedResources)
        {
            ArgumentChecker.ThrowIfNullFast(languageService);
            this._registrators = registrators;
            this._resource = new Dictionary<string, Dictionary<string, string>>();
            this._systemLanguageCode = languageService.SystemLanguage.Key;
            this._combinedResources = combinedResources;
            LoadLanguage(this._systemLanguageCode);
        }

        public string SystemLanguage { get; set; }

        /// <summary>
        /// Reads only the system language table, and an unknown key comes back as itself.
        /// </summary>
        public string this[string key] =>
            this._resource[this._systemLanguageCode].ContainsKey(key)
                ? this._resource[this._systemLanguageCode][key]
                : key;

        public bool TryGet(string key, out string value)
        {
            return this._resource[this._systemLanguageCode].TryGetValue(key, out value);
        }

        /// <summary>
        /// Loads the language on demand through TryGet. A code that CultureInfo does not recognize
        /// throws CultureNotFoundException before any table is added.
        /// </summary>
        public string GetValue(string languageCode, string key) => this.TryGet(languageCode, key, out var value)
            ? value
            : key;

        public string GetValue(string key)
        {
            return GetValue(_systemLanguageCode, key);
        }

        public bool TryGet(string languageCode, string key, out string value)
        {
            if (!this._resource.TryGetValue(languageCode, out var _))
            {
                LoadLanguage(languageCode);
            }

            return this._resource[languageCode].TryGetValue(key, out value);
        }

        private void LoadLanguage(string languageCode)
        {
            var culture = CultureInfo.GetCultureInfo(languageCode);
            var fallbackCulture = CultureInfo.GetCultureInfo("en");
            // The empty table is registered before filling because AppendResourcesDictionary and
            // LoadCombinedResources look it up by code.
            this._resource.Add(languageCode, new Dictionary<string, string>());

            // Entries are added only when the key is absent, so the first source wins. Within one
            // registrator the exact culture beats English and English beats neutral; across
            // registrators, an earlier one beats a later one for the same key.
            foreach (var registrator in this._registrators)
            {
                this.AppendResourcesDictionary(registrator.ResourceManager, languageCode, culture);
                this.AppendResourcesDictionary(registrator.ResourceManager, languageCode, fallbackCulture, true);
                // If the resource entry is not available in "en" get it from neutral culture (no language code).
                this.AppendResourcesDictionary(registrator.ResourceManager, languageCode, CultureInfo.InvariantCulture,
                    true);
            }

            LoadCombinedResources(languageCode);
        }

        private void LoadCombinedResources(string languageCode)
        {
            var combinedResourceTranslations = new Dictionary<string, string>();
            foreach (var combinedResource in this._combinedResources)
            {
                // Each Values item names a key in the table being loaded, and a missing key throws
                // KeyNotFoundException. For example, Format "{0} {1}" with Values ["A","B"] yields
                // the texts of A and B joined by a space.
                combinedResourceTranslations[combinedResource.Id] = string.Format(
                    combinedResource.Format,
                    combinedResource.Values.Select(v => this._resource[languageCode][v]).ToArray());
            }

            // Results are written only after all of them are formatted. So a composite cannot use
            // another composite's output, and an Id equal to a resource key overwrites that text.
            foreach (var translation in combinedResourceTranslations)
            {
                this._resource[languageCode][translation.Key] = translation.Value;
            }
        }

        private void AppendResourcesDictionary(ResourceManager resourceManager, string languageCode,
            CultureInfo culture, bool isFallbackCulture = false)
        {
            // tryParents is false, so a culture without its own resource set yields null rather
            // than its parent's texts. The explicit English and neutral passes supply that
            // fallback.
            var translation = resourceManager.GetResourceSet(culture, true, false);

            if (translation != null)
            {
                // Every value is cast to string, so the resource sets are expected to hold only
                // strings.
                var dictionary = translation.Cast<DictionaryEntry>().ToDictionary(entry => (string)entry.Key,
                    entry => (string)entry.Value);
                foreach (var translationKey in dictionary.Keys)
                {
                    if (!this._resource[languageCode]
                        .ContainsKey(translationKey))
                    {
                        this._resource[languageCode].Add(translationKey, dictionary[translationKey]);
                    }
                }
            }
        }
    }
}
