using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Common {
    /// <summary>
    /// Builds the JSON of interface strings from the generated Resources class, with optional
    /// overrides per key.
    /// </summary>
    public static class ResourcesSerializer {
        
        public static string ResourcesAsJson(global::System.Globalization.CultureInfo culture, string contentRootPath, global::System.Collections.Generic.Dictionary<string, string> customText) {
            return ResourcesAsJson(typeof(global::Ixdalin.Ace.VisitorManagement.Properties.Resources), culture, contentRootPath, customText);
        }
        
        /// <summary>
        /// Version of the service: the assembly version of the program.
        /// </summary>
        public static string GetSystemVersion(string contentRootPath) {
            return typeof(ResourcesSerializer).Assembly.GetName().Version?.ToString();
        }
        
        private static string ResourcesAsJson(global::System.Type resource, global::System.Globalization.CultureInfo culture, string contentRootPath, global::System.Collections.Generic.Dictionary<string, string> customTexts) {
            global::System.Collections.Generic.Dictionary<string, string> response = ResourcesFromResourceManager(resource, culture);
            response.Add("SystemVersion", ("v. " + GetSystemVersion(contentRootPath)));
            if ((customTexts != null)) {
                foreach (global::System.Collections.Generic.KeyValuePair<string, string> customText in customTexts) {
                    // Overrides only replace keys that already exist.
                    if (response.ContainsKey(customText.Key)) {
                        response[customText.Key] = customText.Value;
                    }
                }
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(response);
        }
        
        private static global::System.Collections.Generic.Dictionary<string, string> ResourcesFromResourceManager(global::System.Type resource, global::System.Globalization.CultureInfo culture) {
            global::System.Resources.ResourceManager rm = new global::System.Resources.ResourceManager(resource);
            // Every public static string property becomes a key, read for the given culture.
            return (from pi in resource?.GetProperties(global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public) where (pi.PropertyType == typeof(string)) select new global::System.Collections.Generic.KeyValuePair<string, string>(pi.Name, rm.GetString(pi.Name, culture))).ToDictionary(k => k.Key, v => v.Value);
        }
    }
}
