/*
 * Chooses the UI language from a fixed list of two-letter codes, each paired with its native
 * display name. The constructor matches the operating culture's first two letters against that
 * list and falls back to English. It stores the result as the fixed system language and also as
 * the starting current language. Each later assignment to the current language notifies
 * subscribers through a change event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class LanguageService : ILanguageService
    {
        private KeyValuePair<string, string> _currentLanguage;

        public List<KeyValuePair<string, string>> SupportedLanguages { get; } =
            new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("bg", "Български"),
                new KeyValuePair<string, string>("hr", "Hrvatski"),
                new KeyValuePair<string, string>("cs", "Čeština"),
                new KeyValuePair<string, string>("nl", "Nederlands"),
                new KeyValuePair<string, string>("en", "English"),
                new KeyValuePair<string, string>("fr", "Français"),
                new KeyValuePair<string, string>("de", "Deutsch"),
                new KeyValuePair<string, string>("el", "Ελληνικά"),
                new KeyValuePair<string, string>("hu", "Magyar"),
                new KeyValuePair<string, string>("it", "Italiano"),
                new KeyValuePair<string, string>("pl", "Polski"),
                new KeyValuePair<string, string>("pt", "Português"),
                new KeyValuePair<string, string>("ro", "Română"),
                new KeyValuePair<string, string>("ru", "Русский"),
                new KeyValuePair<string, string>("sr", "Srpski"),
                new KeyValuePair<string, string>("es", "Español"),
                new KeyValuePair<string, string>("tr", "Türkçe"),
                new KeyValuePair<string, string>("sq", "Shqip"),
                new KeyValuePair<string, string>("sl", "Slovenski"),
            };

        public LanguageService()
        {
            var culture = CultureInfo.CurrentCulture;
            // Keeps only the first two characters of the culture name, so "de-AT" becomes "de".
            // Names of two characters or fewer, including the invariant culture's empty name, pass
            // through unchanged.
            var cultureCode = culture.Name.Length > 2 ? culture.Name.Substring(0, 2) : culture.Name;
            this.SystemLanguage = SupportedLanguages.SingleOrDefault(sl => sl.Key == cultureCode);
            // A miss leaves the default KeyValuePair, whose Key is null, so null here means the
            // culture is not in the list. For example, "ja-JP" gives "ja" and falls back to "en".
            if (SystemLanguage.Key == null)
            {
                this.SystemLanguage = SupportedLanguages.SingleOrDefault(sl => sl.Key == "en");
            }

            this.CurrentLanguage = SystemLanguage;
        }

        public event EventHandler LanguageChangeEvent;

        public KeyValuePair<string, string> CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                _currentLanguage = value;
                // Fires on every assignment, even when the value has not changed. During
                // construction no handler can be attached yet, so the first assignment notifies
                // nobody.
                this.LanguageChangeEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public KeyValuePair<string, string> SystemLanguage { get; }
    }
}
