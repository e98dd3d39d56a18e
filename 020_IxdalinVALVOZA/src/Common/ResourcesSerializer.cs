/*
 * Serializes every public static string property of a resource class to a JSON object, looking up
 * each value for the given culture. The assembly's file and product versions are then appended as
 * two extra keys.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Newtonsoft.Json;

namespace Ixdalin.VALVOZA.Common;

public static class ResourcesSerializer
{
    public static string ResourcesAsJson(CultureInfo culture)
    {
        var resource = typeof(Languages.Resources);
        return ResourcesAsJson(resource, culture);
    }

    public static string ResourcesAsJson(Type resource, CultureInfo culture)
    {
        var versions = ResourcesFromResourceManager(resource, culture);

        foreach (var (key, value) in GetVersions())
        {
            // Dictionary.Add throws ArgumentException if a resource property is itself named
            // FileVersion or ProductVersion.
            versions.Add(key, value);
        }

        return JsonConvert.SerializeObject(versions);
    }

    public static IEnumerable<(string key, string value)> GetVersions()
    {
        var assembly = Assembly.GetExecutingAssembly();

        // A version that cannot be read is written as "?".
        yield return ("FileVersion", assembly.GetName().Version?.ToString() ?? "?");

        yield return ("ProductVersion", FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion ?? "?");
    }

    private static Dictionary<string, string> ResourcesFromResourceManager(Type resource, CultureInfo culture)
    {
        var rm = new ResourceManager(resource);

        // Property names become the JSON keys. Values come from the ResourceManager for the
        // requested culture, with its usual fallback to parent cultures.
        var resources = resource?
            .GetProperties(BindingFlags.Static | BindingFlags.Public)
            .Where(static pi => pi.PropertyType == typeof(string))
            .Select(pi => new KeyValuePair<string, string>(pi.Name, rm.GetString(pi.Name, culture)));

        return resources?.ToDictionary(static k => k.Key, static v => v.Value);
    }
}
