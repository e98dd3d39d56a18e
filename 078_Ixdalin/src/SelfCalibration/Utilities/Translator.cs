/*
 * Looks up translated UI strings from Qt Linguist .ts XML files. SetFile resets the table and
 * calls Init(file, lang). That method sets the thread culture, picks the file path as a prefix
 * plus the language plus ".ts" with an English fallback, and parses the file into a map from
 * context name to a map from source text to translation. Translate reads that map and returns the
 * input text unchanged whenever no usable translation exists. Load and culture errors are caught
 * and passed to Log, whose body is empty, so they have no visible effect.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;

namespace Ixdalin.SelfCalibration.Utilities
{
// Translator encapsulates a simple translator from Qt.
public static class Translator
{
    public static string Language
    {
        // The language passed to the last Init, or the current culture's two-letter language when
        // an empty value was given.
        get { return s_lang; }
    }

    public static void Log(string ctx, string msg)
    {
    }

    public static string Translate(string context, string text)
    {
        Dictionary<string, string> t;
        string translation;
        // Falls back to the source text when no file is loaded, when the context or text is
        // unknown, or when the stored translation is empty.
        if (translator != null && translator.TryGetValue(context, out t) &&
            t.TryGetValue(text, out translation) && !string.IsNullOrEmpty(translation))
        {
            return translation;
        }
        else
        {
            return text; // Fall back to the original message
        }
    }

    /// <summary>
    /// The filename acts as a prefix. Example: prefix "app_" and language "de" try "app_de.ts",
    /// then "app_en.ts". An empty string is returned when neither exists, and the caller treats
    /// that as "load nothing".
    /// </summary>
    private static string AssignFile(string filename, string _lang)
    {
        string langFile = filename + _lang + ".ts";
        if (!File.Exists(langFile))    // file exists?
        {
            Log("Translator", "File \"" + langFile + "\" not found.");
            langFile = filename + "en.ts";
            if (!File.Exists(langFile))    // file exists?
            {
                Log("Translator", "File \"" + langFile + "\" not found.");
                return (string.Empty);
            }
        }
        return (langFile);
    }

    private static void Init(string filename, string _lang)
    {
        s_lang = _lang;
        s_region = _lang;
        // Region normally equals the language, which gives names such as "de-de"; English is
        // mapped to "US" instead.
        if (s_region == "en" || s_region == "EN")
        {
            s_region = "US";
        }

        if (translator == null)
        {
            translator = new Dictionary<string, Dictionary<string, string>>();
        }

        // An empty language leaves the culture unchanged and adopts its language for the file
        // lookup. A two-letter code is combined with the region, and any longer value is used as a
        // full culture name. An invalid culture is logged, and loading still continues.
        if (s_lang == null || s_lang.Length == 0)
        {
            s_lang = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;            
        }
        else if (s_lang.Length == 2)
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture =
                  new System.Globalization.CultureInfo(s_lang + "-" + s_region);
            }
            catch (System.Exception ex)
            {
                Log("Translator", "Error setting culture to " + s_lang + ": " + ex.Message);
            }
        }
        else
        {
             try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture =
                  new System.Globalization.CultureInfo(s_lang);
            }
            catch (System.Exception ex)
            {
                Log("Translator", "Error setting culture to " + s_lang + ": " + ex.Message);
            }
        }
        string langFile = AssignFile(filename, s_lang);
        if (langFile.Length == 0)     // invalid language
        {
            return;
        }
        try
        {
            Init(langFile);
        }
        catch (System.Exception ex)
        {
            Log("Translator", "Init error: " + ex.Message);
        }
    }

    private static void Init(string filename)
    {
        // With the resolver set to null, external DTDs and entities referenced by the file are not
        // fetched.
        XmlTextReader fileReader = new XmlTextReader(filename);
        fileReader.XmlResolver = null;
        XmlDocument d = new XmlDocument();
        d.Load(fileReader);
        fileReader.Close();
        string strC = "";
        // Records whether the last element handled was a name or a message, and only chooses which
        // detail the error log shows.
        bool bC = true;
        foreach (XmlNode node in d.DocumentElement.ChildNodes)
        {
            Dictionary<string, string> translations = new Dictionary<string, string>();
            foreach (XmlNode childNode in node.ChildNodes)
            {
                try
                {
                    if (childNode.Name == "name")
                    {
                        bC = true;

                        strC = childNode.InnerText;
                        // A context that appears more than once merges into the existing
                        // dictionary.
                        if (translator.ContainsKey(strC))
                        {
                            translations = translator[strC];
                        }
                        else
                        {
                            translator.Add(strC, translations);
                        }
                    }
                    else if (childNode.Name == "message")
                    {
                        bC = false;
                        // Expects the source text as the first child and the translation as the
                        // second. A message with fewer children throws, is logged and is skipped,
                        // and the first entry wins for duplicate keys.
                        string key = childNode.ChildNodes[0].InnerText;
                        if (translations.ContainsKey(key)) // Should not happen, skip this message
                        {
                            continue;
                        }
                        else
                        {
                            translations.Add(key, childNode.ChildNodes[1].InnerText);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log("Translator", "Init error: " + ex.Message);
                    if (bC)
                        Log("Translator", "Init error section: " + childNode.OuterXml);
                    else
                        Log("Translator", "Init error section: <name>" + strC + "</name>" + childNode.OuterXml);
                }
            }
        }
    }
    
    /// <summary>
    /// Defaults in effect until SetFile is first called.
    /// </summary>
    private static string s_lang = "en";
    private static string s_region = "US";
    private static Dictionary<string, Dictionary<string, string>> translator = null;

    public static void SetFile(string file, string lang) 
    {
        if (translator != null)
        {
            translator.Clear();
            translator = null;
        }
        // Earlier translations are discarded, so a missing or unreadable file leaves an empty
        // table, and Translate then returns source text.
        translator = new Dictionary<string, Dictionary<string, string>>();
        try
        {
            Init(file, lang);                       
        }
        catch (System.Exception ex)
        {
            Log("Translator", "Init error: " + ex.Message);
        }
    }
}
}
