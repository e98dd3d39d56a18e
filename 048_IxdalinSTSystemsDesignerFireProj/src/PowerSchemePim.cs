/*
 * Reads current-consumption figures from product PIM data for the power scheme.
 * GetFromPimCurrentConsumptionData builds three lines. The primary line takes the first non-zero
 * of several line-specific min and max properties in the supplied data. The aux line uses
 * MinAuxCurr and MaxAuxCurr plus an inrush value, and the rail line uses the rail properties, both
 * queried by ctn. Minimum values fill the standby slot and maximum values the alarm slot.
 */
using System.Collections.Generic;

using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Globalization;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class PowerSchemePim : IPowerSchemePim
    {
        private IPimItemValueConverter _pimConverter;
        private IProductInfoProvider _pim;

        public PowerSchemePim(IProductInfoProvider pim, IPimItemValueConverter pimConverter)
        {
            _pimConverter = pimConverter;
            _pim = pim;
        }

        public PowerSchemeCurrentData GetCurrentConsumption(string ctn)
        {
            // PIM
            IEnumerable<PimItem> pimData = _pim.GetProductProperties(ctn);
            return GetFromPimCurrentConsumptionData(pimData, ctn);
        }

        public PowerSchemeCurrentData GetFromPimCurrentConsumptionData(IEnumerable<PimItem> pimData, string ctn)
        {
            return new PowerSchemeCurrentData(
                new PowerSchemeCurrent(
                    GetPropertyFromSet(pimData, "MinLSNCurrCons", "MinCurrConsConvLine", "MinCurrConsNAC", "MinCurrConsRail"),
                    GetPropertyFromSet(pimData, "MaxLSNCurrCons", "MaxCurrConsConvLine", "MaxCurrConsNAC", "MaxCurrConsRail")
                ),
                new PowerSchemeCurrent(
                    GetPimProperty(ctn, "MinAuxCurr"),
                    GetPimProperty(ctn, "MaxAuxCurr"),
                    GetInrush(ctn)),
                    new PowerSchemeCurrent(
                        GetPimProperty(ctn, "MinCurrConsRail"),
                        GetPimProperty(ctn, "MaxCurrConsRail"))
                    );
        }

        /// <summary>
        /// An InrushCurr reading of zero falls back to MinAuxCurr.
        /// </summary>
        public decimal GetInrush(string ctn)
        {
            decimal inrush = GetPimProperty(ctn, "InrushCurr");

            if (inrush == decimal.Zero)
            {
                inrush = GetPimProperty(ctn, "MinAuxCurr");
            }

            return inrush;
        }

        /// <summary>
        /// Returns the first listed property that is present with a raw value other than "0". For
        /// example, MinLSNCurrCons "0" and MinCurrConsConvLine "0.002" give 0.002. The check is a
        /// string compare, so "0.0" is converted and returned as zero, and no match returns 0.
        /// </summary>
        public decimal GetPropertyFromSet(IEnumerable<PimItem> pimData, params string[] attributes)
        {
            foreach (string attr in attributes)
            {
                PimItem val = pimData.FirstOrDefault(s => s.Property == attr);
                if (val != null && val.Value != "0")
                {
                    return _pimConverter.Convert<decimal>(val, CultureInfo.InvariantCulture.NumberFormat);
                }
            }

            return 0;
        }

        /// <summary>
        /// fallbackProperty is passed to the provider, and 0m is passed to the converter as the
        /// default.
        /// </summary>
        public decimal GetPimProperty(string ctn, string v, string fallbackProperty = null)
        {
            return _pimConverter.Convert<decimal>(_pim.GetProductProperty(ctn, v, fallbackProperty), CultureInfo.InvariantCulture.NumberFormat,
                0m);
        }
    }
}
