using System.Globalization;
using System.Resources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources.Countries
{
    /// <summary>
    /// Country names by two-letter ISO code (Countries.resx). A code with no entry is named by the
    /// system's RegionInfo (PossibleValuesDataProvider).
    /// </summary>
    public static class Countries
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager(
                "Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources.Countries.Countries", typeof(Countries).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string GetName(string isoCode) => ResourceManager.GetString(isoCode, Culture);
    }
}
