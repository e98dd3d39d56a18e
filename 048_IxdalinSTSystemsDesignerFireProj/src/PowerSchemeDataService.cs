/*
 * Builds and caches power-scheme data for every product in the model and answers questions about
 * power interfaces. The constructor resolves attribute ids once. The first GetProductInfo call
 * then runs CollectPowerData, which reads PIM figures for each product through GetDataFromPim and
 * applies attribute overrides. Only after that does it derive each product's allowed aux power
 * sources, because that step needs the complete set of aux providers. IsPrimary, IsAux and
 * IsSingular compare an interface's power transmission attribute with 1, 2 and 3, and
 * AllAuxProviders and the cache stay unset until that first call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class PowerSchemeDataService
    {
        /// <summary>
        /// Pairs the short codes found in a ';'-separated allowed-source list with the aux power
        /// source names that products carry. GetAllowedPowerSources matches tokens exactly against
        /// the first column, so a token absent from this table makes First throw.
        /// </summary>
        private static readonly string[][] PowerSourceMapping =
        {
            new[] { "FMF-ADP-TTY", FireModelDefinitions.AuxPowerTTY },
            new[] { "ENO", FireModelDefinitions.AuxPowerENO },
            new[] { "FPP", FireModelDefinitions.AuxPowerFPP },
            new[] { "LSN", FireModelDefinitions.AuxPowerLSN },
            new[] { "BCM", FireModelDefinitions.AuxPowerBCM },
            new[] { "FLM-420-4-CON", FireModelDefinitions.AuxPower4CON },
            new[] { "CZM", FireModelDefinitions.AuxPowerCZM },
            new[] { "Rail", FireModelDefinitions.AuxPowerRail },
            new[] { "FPP-3000", FireModelDefinitions.AuxPowerFPP3000 }
        };

        /// <summary>
        /// Values of the power transmission interface attribute: 1 primary, 2 aux, 3 singular.
        /// Singular outputs also count as primary when a product's primary output is picked.
        /// </summary>
        private const int PrimaryPowerTransmission = 1;
        private const int AuxPowerTransmission = 2;
        private const int SingularPowerTransmission = 3;

        private IModelHelper _helper;
        private readonly IEnumerable<Lazy<IPowerHandler>> _handlers;
        private readonly IEnumerable<Lazy<IAuxPowerHandler>> _auxHandlers;
        private readonly Lazy<DefaultPowerHandler> _defaultHandler;
        private readonly IPowerSchemePim _powerSchemePim;

        private IProductInfoProvider _pim;

        private int _powerTransmission;
        private int _powerHandlerAttribute;
        private int _auxPowerSourceAttributeId;
        private int _overrideAuxPowerSourceAttributeId;
        private int _ignoreThirdPartyAuxPowerSourceAttributeId;

        /// <summary>
        /// Per-product cache keyed by ProductInfo.Id and filled once by CollectPowerData. Nothing
        /// in this class clears it, so it reflects the product list as it stood at the first call.
        /// </summary>
        private Dictionary<int, PowerSchemeProductInfo> _productInfo;

        public PowerSchemeDataService(
            IModelHelper helper,
            IProductInfoProvider pim,
            IEnumerable<Lazy<IPowerHandler>> handlers,
            IEnumerable<Lazy<IAuxPowerHandler>> auxHandlers,
            Lazy<DefaultPowerHandler> defaultHandler,
            IPowerSchemePim powerSchemePim)
        {
            _helper = helper;
            _handlers = handlers;
            _auxHandlers = auxHandlers;
            _defaultHandler = defaultHandler;
            _pim = pim;
            _powerSchemePim = powerSchemePim;
            // These ids are looked up once here and reused by every query and check below.
            _powerTransmission = _helper.GetAttributeId(FireModelDefinitions.PowerTransmissionAttribute);
            _powerHandlerAttribute = _helper.GetAttributeId(FireModelDefinitions.PowerHandlerAttribute);
            _auxPowerSourceAttributeId = _helper.GetAttributeId(FireModelDefinitions.AuxPowerSourceAttribute);
            _overrideAuxPowerSourceAttributeId = _helper.GetAttributeId(FireModelDefinitions.OverrideAuxPowerSourceAttribute);
            _ignoreThirdPartyAuxPowerSourceAttributeId = _helper.GetAttributeId(FireModelDefinitions.IgnoreThirdPartyAuxPowerSourceAttribute);
        }

        /// <summary>
        /// Upward power connections are those whose interface is not down-direction and carries the
        /// power transmission attribute, whatever its value.
        /// </summary>
        public IEnumerable<Connection> GetPowerUpConnections(Node node)
        {
            return node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection
                                                        && s.InterfaceInfo.Attributes.ContainsInt(_powerTransmission));
        }

        /// <summary>
        /// Triggers the one-time cache build. An id that was not in the helper's product list at
        /// build time makes the indexer throw KeyNotFoundException.
        /// </summary>
        public PowerSchemeProductInfo GetProductInfo(ProductInfo productInfo)
        {
            CollectPowerData();
            return _productInfo[productInfo.Id];
        }

        /// <summary>
        /// Ids of products that declare an aux power source; null until CollectPowerData has run.
        /// </summary>
        public HashSet<int> AllAuxProviders { get; private set; }

        public bool IsPrimary(InterfaceInfo interfaceInfo)
        {
            // A missing attribute makes TryGet fail, so such an interface is none of primary, aux
            // or singular.
            return interfaceInfo.Attributes.TryGet(_powerTransmission, out int value) && value == PrimaryPowerTransmission;
        }

        public bool IsAux(InterfaceInfo interfaceInfo)
        {
            return interfaceInfo.Attributes.TryGet(_powerTransmission, out int value) && value == AuxPowerTransmission;
        }

        public bool IsSingular(InterfaceInfo interfaceInfo)
        {
            return interfaceInfo.Attributes.TryGet(_powerTransmission, out int value) && value == SingularPowerTransmission;
        }

        /// <summary>
        /// Checks if the interface has any power transmission type.
        /// </summary>
        public bool IsPowerTransmission(InterfaceInfo interfaceInfo)
        {
            return interfaceInfo.Attributes.ContainsInt(_powerTransmission);
        }

        private void CollectPowerData()
        {
            if (_productInfo == null)
            {
                _productInfo = new Dictionary<int, PowerSchemeProductInfo>();
                foreach (ProductInfo p in _helper.AllProducts)
                {
                    PowerSchemeProductInfo data = GetDataFromPim(p);
                    _productInfo[p.Id] = data;
                }

                // Collected only after every product is loaded, because the allowed-source lists
                // below filter this complete provider list.
                List<KeyValuePair<int, PowerSchemeProductInfo>> auxProviders =
                    _productInfo.Where(s => s.Value.AuxPowerSource != null).ToList();
                AllAuxProviders = new HashSet<int>(auxProviders.Select(s => s.Key));

                // Second pass: for example, a product whose list is "ENO" gets the ids of every
                // provider whose AuxPowerSource equals the ENO constant.
                _productInfo.ForEach(pi => pi.Value.AllowedPowerSources = GetAllowedPowerSources(pi.Key, auxProviders));
            }
        }

        private PowerSchemeProductInfo GetDataFromPim(ProductInfo p)
        {
            // Rebuilt for each product and keyed by PowerSourceName, so two aux handlers with the
            // same name make ToDictionary throw.
            Dictionary<string, IAuxPowerHandler> auxHandlers = _auxHandlers.ToDictionary(s => s.Value.PowerSourceName, s => s.Value);

            IEnumerable<PimItem> pim = _pim.GetProductProperties(p.Ctn);
            string handlerAttribute = p.Attributes[_powerHandlerAttribute];
            // The power handler attribute is matched as a prefix of handler class names, so
            // "Singular" selects SingularPowerHandler. Lazy values are created while the search
            // runs, no match makes First throw, and a product without the attribute gets the
            // default handler.
            IPowerHandler handler = handlerAttribute != null ? _handlers.First(s => s.Value.GetType().Name.StartsWith(handlerAttribute)).Value : _defaultHandler.Value;
            string auxPowerSource = p.Attributes[_auxPowerSourceAttributeId];

            // The first down interface with transmission 1 or 3 becomes the primary output; -1
            // below marks a product with none.
            InterfaceInfo primaryOutput = p.DownInterfaces.FirstOrDefault(s =>
                    s.Attributes.TryGet(_powerTransmission, out int val) && (val == PrimaryPowerTransmission || val == SingularPowerTransmission));
            InterfaceInfo auxOutput = p.DownInterfaces.FirstOrDefault(s => s.Attributes.TryGet(_powerTransmission, out int val) && val == AuxPowerTransmission);
            decimal minOutVolt = _powerSchemePim.GetPimProperty(p.Ctn, "MinOutVolt");
            decimal minOperVolt = _powerSchemePim.GetPimProperty(p.Ctn, "MinOperVolt");
            // MinLoadRes must parse as an integer; a missing value, or one such as "12.5", yields
            // 0.
            decimal minLoadRes = _pim.GetProductProperty(p.Ctn, "MinLoadRes")?.Value is string loadRes && int.TryParse(loadRes, out int res) ? res : 0;
            decimal maxCurrConsNac = _powerSchemePim.GetPimProperty(p.Ctn, "MaxCurrConsNAC");
            // AuxHandler is looked up by AuxPowerSource, so a source with no handler of that name
            // throws KeyNotFoundException. Otherwise AuxHandler.PowerSourceName equals
            // AuxPowerSource.
            var data = new PowerSchemeProductInfo
            {
                CurrentData = _powerSchemePim.GetFromPimCurrentConsumptionData(pim, p.Ctn),
                Handler = handler,
                AuxPowerSource = auxPowerSource,
                AuxHandler = auxPowerSource == null ? null : auxHandlers[auxPowerSource],
                PrimaryOutputInterfaceID = primaryOutput == null ? -1 : primaryOutput.Id,
                AuxOutputInterfaceID = auxOutput == null ? -1 : auxOutput.Id,
                MinOutVolt = minOutVolt,
                MinOperVolt = minOperVolt,
                MinLoadRes = (int)minLoadRes,
                MaxCurrConsNac = maxCurrConsNac
            };

            // Overrides are applied last, so product attributes win over the PIM values set above.
            OverrideProductData(p, data);
            return data;
        }

        private void OverrideProductData(ProductInfo p, PowerSchemeProductInfo productData)
        {
            // These ids are resolved again for every product, unlike the ones cached in the
            // constructor.
            int productAlarmOverrideAttribute = _helper.GetAttributeId(FireModelDefinitions.ProductAlarmCurrentOverrideAttribute);
            int productStandbyOverrideAttribute = _helper.GetAttributeId(FireModelDefinitions.ProductStandbyCurrentOverrideAttribute);
            int productAuxAlarmOverrideAttribute = _helper.GetAttributeId(FireModelDefinitions.ProductAuxAlarmCurrentOverrideAttribute);
            int productAuxStandbyOverrideAttribute = _helper.GetAttributeId(FireModelDefinitions.ProductAuxStandbyCurrentOverrideAttribute);
            int productLoadResistanceAttribute = _helper.GetAttributeId(FireModelDefinitions.ProductLoadResistanceOverrideAttribute);
            int isInrushConsiderToAuxCalc = _helper.GetAttributeId(FireModelDefinitions.IsInrushConsiderToAuxCalcAttribute);

            if (GetOverride(p, productStandbyOverrideAttribute, out decimal standby))
            {
                productData.CurrentData.PrimaryLine.Standby = standby;
            }

            // An alarm override also replaces inrush, so both carry the overridden figure.
            if (GetOverride(p, productAlarmOverrideAttribute, out decimal alarm))
            {
                productData.CurrentData.PrimaryLine.Alarm = alarm;
                productData.CurrentData.PrimaryLine.Inrush = alarm;
            }

            if (GetOverride(p, productAuxStandbyOverrideAttribute, out decimal auxStandby))
            {
                productData.CurrentData.AuxLine.Standby = auxStandby;
            }

            if (GetOverride(p, productAuxAlarmOverrideAttribute, out decimal auxAlarm))
            {
                productData.CurrentData.AuxLine.Alarm = auxAlarm;
                productData.CurrentData.AuxLine.Inrush = auxAlarm;
            }

            // Runs after the aux alarm override, so when both are set TemporaryInrush takes the
            // overridden aux inrush.
            if (p.Attributes.TryGet(isInrushConsiderToAuxCalc, out int flag) && flag == 1)
            {
                productData.CurrentData.AuxLine.CurrentDetails.TemporaryInrush = productData.CurrentData.AuxLine.Inrush;
            }

            if (p.Attributes.TryGet(productLoadResistanceAttribute, out int productLoadResistanceValue))
            {
                productData.MinLoadRes = productLoadResistanceValue;
            }
        }

        /// <summary>
        /// An absent attribute falls back to -1 and returns false. Any value of 0 or more counts as
        /// set, so an override of 0 zeroes the PIM value.
        /// </summary>
        private bool GetOverride(ProductInfo product, int attribute, out decimal result)
        {
            result = _helper.GetAttributeWithFallback(product, attribute, decimal.MinusOne);
            return result >= decimal.Zero;
        }

        private HashSet<int> GetAllowedPowerSources(int productId, IEnumerable<KeyValuePair<int, PowerSchemeProductInfo>> auxProviders)
        {
            ProductInfo p = _helper.GetProductById(productId);
            // Only the exact value 1 stops the third-party provider from being added below.
            bool ignoreThirdPartyAuxPowerSource = p.Attributes.TryGet(_ignoreThirdPartyAuxPowerSourceAttributeId, out int value) && value == 1;
            // A string in the override attribute takes precedence over the PIM
            // SuppTypeAuxPowerSupplySource property.
            string pimAllowed = p.Attributes.TryGet(_overrideAuxPowerSourceAttributeId, out string overrideValue)
                                ? overrideValue
                                : _pim.GetProductProperty(p.Ctn, "SuppTypeAuxPowerSupplySource")?.Value;
            if (pimAllowed != null)
            {
                // Each ';' token is mapped to its source name and expanded to every aux provider
                // with that source. For example, "ENO;LSN" yields the ids of all ENO providers,
                // then all LSN providers.
                int[] allowedProviders = pimAllowed.Split(';').Select(pim => PowerSourceMapping.First(mapping => mapping[0] == pim))
                    .SelectMany(mapping => auxProviders.Where(provider => provider.Value.AuxPowerSource == mapping[1]).Select(provider => provider.Key))
                    .ToArray();

                // When some provider has the AuxPowerOther source and the ignore flag is not set,
                // the id of the first such provider is added.
                if (!ignoreThirdPartyAuxPowerSource && auxProviders.Any(p => p.Value.AuxHandler.PowerSourceName == FireModelDefinitions.AuxPowerOther))
                {
                    allowedProviders = allowedProviders.
                        AddToTail(
                        auxProviders.FirstOrDefault(
                            p =>
                            p.Value.AuxPowerSource == FireModelDefinitions.AuxPowerOther)
                            .Key)
                        .ToArray();
                }

                // The set drops any duplicate ids.
                return new HashSet<int>(allowedProviders);
            }

            // Without any list the product may use every aux provider; the same set instance is
            // returned for each such product.
            return AllAuxProviders;
        }
    }
}
