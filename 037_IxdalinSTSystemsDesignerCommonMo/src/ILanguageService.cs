/*
 * Holds the supported languages as key-value pairs, a settable current language and a read-only
 * system language, and exposes LanguageChangeEvent for listeners.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ILanguageService
    {
        event EventHandler LanguageChangeEvent;

        List<KeyValuePair<string, string>> SupportedLanguages { get; }

        KeyValuePair<string, string> CurrentLanguage { get; set; }

        KeyValuePair<string, string> SystemLanguage { get; }
    }
}
