/*
 * Turns auxiliary power assignment values into display text for a property. A whole assignment
 * becomes a provider list and a consumer list, a single provider becomes its provider name, and a
 * plain string is looked up as a localization key. A provider name combines a localized type text,
 * the provider id when it is not negative, and an optional auxiliary output label whose wording
 * differs for the FPP3000 type. Consumers are shown by the product CTN from the model helper, with
 * the assigned quantity in brackets.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class AuxAssignmentsHandler : IPropertyFormatter
    {
        /// <summary>
        /// Appended to the provider type to form the localization key used for providers with a
        /// non-negative id.
        /// </summary>
        private const string ProviderNameSuffix = "ProviderName";
        private readonly ILocalizationService _localizationService;
        private readonly IModelHelper _modelHelper;

        public AuxAssignmentsHandler(ILocalizationService localizationService, IModelHelper modelHelper)
        {
            _localizationService = localizationService;
            _modelHelper = modelHelper;
        }

        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            if (value is AuxAssignments auxAssignments)
            {
                var list = new List<string> { GetProviders(auxAssignments.Providers, languageCode), GetConsumers(auxAssignments.Consumers) };
                // Empty parts are dropped, so no providers and two consumers give "CTN(1),CTN(4)"
                // with no leading semicolon; with both parts present the result is
                // providers;consumers.
                return string.Join(";", list.Where(s => !string.IsNullOrEmpty(s)));
            }

            if (value is AuxProviderInfo auxProviderInfo)
            {
                return GetProviderName(auxProviderInfo, languageCode);
            }

            if (value is string s1)
            {
                return _localizationService.GetValue(languageCode, s1);
            }

            // Any other value type, including null, yields null.
            return null;
        }

        private string GetConsumers(List<AuxConsumerInfo> consumers)
        {
            return string.Join(
                ",",
                consumers.Select(
                    c => $"{_modelHelper.GetProductById(c.ProductId).Ctn}({c.AssignedQuantity})"));
        }

        private string GetProviders(List<AuxProviderInfo> providers, string languageCode)
        {
            return string.Join(
                ",",
                providers.Select(
                    p => $"{GetProviderName(p, languageCode)}({p.AssignedQuantity})"));
        }

        private string GetProviderName(AuxProviderInfo providerInfo, string languageCode)
        {
            // A negative id makes the provider show its localized type text alone; otherwise the
            // key is the type followed by the suffix.
            var providerName = providerInfo.Id < 0
                ? _localizationService.GetValue(languageCode, providerInfo.Type)
                : _localizationService.GetValue(languageCode, providerInfo.Type + ProviderNameSuffix);

            var panelId = providerInfo.Id < 0 ? null : providerInfo.Id.ToString();
            var auxPowerOut = providerInfo.AuxId is null ? null : GetAuxName(providerInfo, languageCode);
            // For example, id 3 with AuxId "2" on a type other than FPP3000 gives "<name> 3
            // <output text> 2"; with a negative id the null panel id leaves a trailing space after
            // the name.
            return providerName + " " + panelId + auxPowerOut;
        }

        private string GetAuxName(AuxProviderInfo providerInfo, string languageCode)
        {
            return providerInfo.Type == FireModelDefinitions.AuxPowerFPP3000
                ? GetAuxNameFPP3000(providerInfo, languageCode)
                : " " + _localizationService.GetValue(languageCode, FireModelDefinitions.AuxPowerOutput) + " " + providerInfo.AuxId;
        }

        private string GetAuxNameFPP3000(AuxProviderInfo providerInfo, string languageCode)
        {
            const string fppAuxOutput = "0,5A";
            // A non-numeric AuxId leaves auxId at 0, so the printed index is then -1.
            int.TryParse(providerInfo.AuxId, out var auxId);
            // AuxId "1" uses its own FPP3000 text; any other id is shown with the fixed "0,5A"
            // label and shifted down by one, so AuxId "3" prints index 2.
            return providerInfo.AuxId != "1" ?
                $" {_localizationService.GetValue(languageCode, FireModelDefinitions.AuxPowerOutput)} {fppAuxOutput} {(auxId - 1).ToString()}" :
                " " + _localizationService.GetValue(languageCode, FireModelDefinitions.AuxPowerOutputForFPP3000);
        }
    }
}
