/*
 * Builds a JSON object mapping each string resource name to its text in one culture, plus two
 * version entries. The culture-only overload fixes the resource type. The other reads every public
 * static string property through a ResourceManager, appends the executing assembly's versions,
 * then serializes.
 */
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Ixdalin.VALVOZA.Common.Languages;
using Newtonsoft.Json;

namespace Ixdalin.VALVOZA.Application.Resources.Services;

internal static class ResourcesSerializer
{
    public static string ResourcesAsJson(CultureInfo culture)
    {
        var resource = typeof(Ixdalin.VALVOZA.Common.Languages.Resources);
        return ResourcesAsJson(resource, culture);
    }

    public static string ResourcesAsJson(Type resource, CultureInfo culture)
    {
        var dictionary = ResourcesFromResourceManager(resource, culture);
        // Add throws if a resource is itself named FileVersion or ProductVersion.
        foreach (var property in GetVersions())
        {
            dictionary.Add(property.Key, property.Value);
        }

        return JsonConvert.SerializeObject(dictionary);
    }

    public static IEnumerable<(string Key, string Value)> GetVersions()
    {
        var assembly = Assembly.GetExecutingAssembly();
        // A missing version becomes "?", so both keys are always present.
        yield return ("FileVersion", assembly.GetName().Version?.ToString() ?? "?");
        yield return ("ProductVersion", FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion ?? "?");
    }

    private static Dictionary<string, string> ResourcesFromResourceManager(Type resource, CultureInfo culture)
    {
        var rm = new ResourceManager(resource);

        var properties = resource?.GetProperties(BindingFlags.Static | BindingFlags.Public);

        // Static properties that are not strings are skipped; each name is looked up for the given
        // culture.
        var keyValues = properties
            .Where(pi => pi.PropertyType == typeof(string))
            .Select(pi => new KeyValuePair<string, string>(pi.Name, rm.GetString(pi.Name, culture)));

        return keyValues.ToDictionary(k => k.Key, v => v.Value);
    }
}
