/*
 * Builds a JSON object of localized strings. Each public static string property of the Resources
 * class is looked up by name in the given culture, a SystemVersion entry is added, and caller
 * texts overwrite matching keys. The public overload fixes the resource type and the private one
 * does the merging.
 */
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.Common {
    public static class ResourcesSerializer {
        
        public static string ResourcesAsJson(global::System.Globalization.CultureInfo culture, global::System.Collections.Generic.Dictionary<string, string> customText) {
            return ResourcesAsJson(typeof(global::Ixdalin.Ace.CredentialManagement.Properties.Resources), culture, customText);
        }
        
        public static string GetSystemVersion() {
            // Returns a fixed literal, which the JSON shows under SystemVersion with a "v. "
            // prefix.
            return "1.0.154.52488";
        }
        
        private static string ResourcesAsJson(global::System.Type resource, global::System.Globalization.CultureInfo culture, global::System.Collections.Generic.Dictionary<string, string> customTexts) {
            global::System.Collections.Generic.Dictionary<string, string> response = ResourcesFromResourceManager(resource, culture);
            response.Add("SystemVersion", ("v. " + GetSystemVersion()));
            if ((customTexts != null)) {
                foreach (global::System.Collections.Generic.KeyValuePair<string, string> customText in customTexts) {
                    // Only keys already present are replaced. For example, {Title: X, Other: Y}
                    // overwrites Title and drops Other. SystemVersion is added before this loop,
                    // so a custom text with that key replaces it.
                    if (response.ContainsKey(customText.Key)) {
                        response[customText.Key] = customText.Value;
                    }
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        
        private static global::System.Collections.Generic.Dictionary<string, string> ResourcesFromResourceManager(global::System.Type resource, global::System.Globalization.CultureInfo culture) {
            global::System.Resources.ResourceManager rm = new global::System.Resources.ResourceManager(resource);
            // Values come from the ResourceManager rather than the property getter, so the culture
            // argument picks the language. A name with no resource gives a null value.
            return (from pi in resource?.GetProperties(global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public) where (pi.PropertyType == typeof(string)) select new global::System.Collections.Generic.KeyValuePair<string, string>(pi.Name, rm.GetString(pi.Name, culture))).ToDictionary(k => k.Key, v => v.Value);
        }
    }
}
