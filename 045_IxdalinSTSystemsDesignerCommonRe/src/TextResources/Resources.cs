using System.Globalization;
using System.Resources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources
{
    /// <summary>Texts of the registration screens (Resources.resx).</summary>
    public static class Resources
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager(
                "Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources.Resources", typeof(Resources).Assembly));

        public static CultureInfo Culture { get; set; }

        private static string Get(string name) => ResourceManager.GetString(name, Culture);

        public static string ConnectingToServerMessage => Get(nameof(ConnectingToServerMessage));
        public static string ServerConnectionError => Get(nameof(ServerConnectionError));
        public static string Country => Get(nameof(Country));
        public static string CountryEmptyError => Get(nameof(CountryEmptyError));
        public static string NotSupportedWorkflowStateError => Get(nameof(NotSupportedWorkflowStateError));
        public static string SelectCountryHint => Get(nameof(SelectCountryHint));
        public static string ValidatorEmptyCustomValue => Get(nameof(ValidatorEmptyCustomValue));
        public static string ValidatorEntryIsEmpty => Get(nameof(ValidatorEntryIsEmpty));
        public static string ValidatorEntryIsTooLong => Get(nameof(ValidatorEntryIsTooLong));
        public static string ValidatorEntryIsTooShort => Get(nameof(ValidatorEntryIsTooShort));
    }
}
