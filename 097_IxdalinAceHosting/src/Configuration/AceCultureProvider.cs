/*
 * Resolves the culture from the locale id that RegistryHelper returns, swapping es-ES for es-AR,
 * and falls back to the current culture with a logged warning if anything throws.
 */
using System;
using System.Globalization;
using Ixdalin.Ace.Hosting.Common;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.Hosting.Configuration
{
    public class AceCultureProvider : ICultureProvider
    {
        private readonly ILogger<AceCultureProvider> _logger;

        public AceCultureProvider(ILogger<AceCultureProvider> logger)
        {
            _logger = logger;
        }

        public CultureInfo GetCulture()
        {
            try
            {
                var lcid = RegistryHelper.GetLocaleId();

                if (lcid == CultureInfo.GetCultureInfo("es-ES").LCID)
                {
                    return CultureInfo.GetCultureInfo("es-AR");
                }

                // An id that GetCultureInfo does not recognise throws CultureNotFoundException,
                // which the catch below turns into the fallback.
                return CultureInfo.GetCultureInfo(lcid);
            }
            catch (Exception exception)
            {
                _logger.LogWarning(exception, "Failed to get ACE culture, using current culture...");

                return CultureInfo.CurrentCulture;
            }
        }
    }
}
