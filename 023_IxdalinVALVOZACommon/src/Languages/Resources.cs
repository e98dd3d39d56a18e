using System.Globalization;
using System.Resources;

namespace Ixdalin.VALVOZA.Common.Languages;

/// <summary>
/// The texts shown to the user (Resources.resx, the neutral language), read by key through the
/// ResourceManager.
/// </summary>
public sealed class Resources
{
    private static ResourceManager? _resourceManager;

    private Resources() { }

    public static ResourceManager ResourceManager
        => _resourceManager ??= new ResourceManager(typeof(Resources).FullName!, typeof(Resources).Assembly);

    public static CultureInfo? Culture { get; set; }
}
