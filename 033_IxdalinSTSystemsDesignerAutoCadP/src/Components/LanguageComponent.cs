/*
 * Switches the current culture to the language the gateway service reports, keeping the previous
 * culture's number format so decimal symbols stay unchanged.
 */
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using System.Globalization;
using System.Threading;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    public class LanguageComponent : ILanguageService, IService
    {
        private readonly IGatewayService _gatewayService;

        public LanguageComponent(IGatewayService gatewayService)
        {
            _gatewayService = gatewayService;
        }

        public void SetupLanguage()
        {
            // Quotes are trimmed so GetCultureInfo receives a bare name like de-DE; an unknown
            // name makes it throw.
            var language = _gatewayService.GetLanguage().Trim('"');

            // copy the current numberformat on the new culture - because of localized decimal symbols
            var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            // GetCultureInfo returns a read-only instance, so it is cloned before NumberFormat is
            // replaced.
            var newCulture = (CultureInfo)CultureInfo.GetCultureInfo(language).Clone();
            newCulture.NumberFormat = numberFormat;

            // apply new culture
            CultureInfo.CurrentCulture = newCulture;
            CultureInfo.CurrentUICulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;
        }
    }
}
