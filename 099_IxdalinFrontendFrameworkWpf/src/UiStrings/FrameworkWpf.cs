using System.Globalization;
using System.Resources;

namespace Ixdalin.Frontend.UiStrings
{
    /// <summary>
    /// Texts of the WPF framework, read from FrameworkWpf.resx for the current UI culture.
    /// </summary>
    public static class FrameworkWpf
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Ixdalin.Frontend.UiStrings.FrameworkWpf", typeof(FrameworkWpf).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string BooleanToStringConverter_Default_True => ResourceManager.GetString(nameof(BooleanToStringConverter_Default_True), Culture);

        public static string BooleanToStringConverter_Default_False => ResourceManager.GetString(nameof(BooleanToStringConverter_Default_False), Culture);

        public static string DateTimeToReadableFormatConverterToday => ResourceManager.GetString(nameof(DateTimeToReadableFormatConverterToday), Culture);

        public static string DateTimeToReadableFormatConverterYesterday => ResourceManager.GetString(nameof(DateTimeToReadableFormatConverterYesterday), Culture);
    }
}
