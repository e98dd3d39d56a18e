/*
 * Warns about nodes fed by the FPP auxiliary power supply in project files that pass the version
 * check against "4.7", when the project country fails the "Vde0833_Dedication" localized rule.
 * ValidateStorage looks for the system node (product 408), reads its ProjectCountry property and
 * passes the value's text to CheckStorage; without a system node nothing happens. CheckStorage
 * builds one warning text from the catalog data of products 74 and 75. It adds that text as a
 * Warning to every node that has a property whose value text equals AuxPowerFPP. Nothing but the
 * nodes' Errors lists is changed.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;
using System.Linq;
using Resources = Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateFpp5000TIStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.7";
        private const int Fpp5000Ti = 74;
        private const int Fpp5000Ti13 = 75;
        private const int SystemProductId = 408;
        private readonly int _overrideAvailabilityStatusAttributeId;
        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;
        private readonly ILanguageService _languageService;
        private readonly ILocalizationService _localizationService;
        private readonly IProjectFileHandler _projectFileHandler;

        public UpdateFpp5000TIStorageValidator(
            IModelHelper modelHelper,
            ILocalizedRules localizedRules,
            IProjectFileHandler projectFileHandler,
            IProductNameHander productNameHandler,
            ILanguageService languageService,
            ILocalizationService localizationService)
        {
            _modelHelper = modelHelper;
            _localizedRules = localizedRules;
            _projectFileHandler = projectFileHandler;
            _productNameHandler = productNameHandler;
            _languageService = languageService;
            _localizationService = localizationService;
            // Resolved once by name, and used only to read the availability status of product 74.
            _overrideAvailabilityStatusAttributeId =
                modelHelper.GetAttributeId("OverrideAvailabilityStatus");
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                // Only the first node with the system product id supplies the country.
                var sys = storage.Nodes.FirstOrDefault(n => n.ProductId == SystemProductId);
                if (sys is not null)
                {
                    var property = sys.PropertyBagStorage.Properties.FirstOrDefault(p =>
                        p.PropertyId == "ProjectCountry");
                    CheckStorage(storage, context, property.Value.ToString());
                }
            }

            return storage;
        }

        private void CheckStorage(Storage storage, IRuntimeContext context, string country)
        {
            // Warnings are added only when the rule is not valid for the project's country.
            if (!_localizedRules.IsValid("Vde0833_Dedication", country))
            {
                var nodes = storage.Nodes.Where(n => NodeHasAuxPowerFPPProperty(n)).ToList();
                // The message is built once and the same text goes to every matched node; it is
                // built even when no node matches.
                string errorMessage = CreateInfoMessage(context);

                nodes.ForEach(node =>
                {
                    node.Errors.Add(new NodeStorageError
                    {
                        ErrorType = ErrorTypes.Warning,
                        ErrorMessage = errorMessage
                    });
                });
            }
        }

        private bool NodeHasAuxPowerFPPProperty(NodeStorage node)
        {
            // Every property of the node is checked, not one named property: any non-null value
            // whose ToString equals AuxPowerFPP counts as a match.
            return node.PropertyBagStorage.Properties.FirstOrDefault(p =>
                p.Value is not null && p.Value.ToString() == FireModelDefinitions.AuxPowerFPP) != null;
        }

        private string CreateInfoMessage(IRuntimeContext context)
        {
            var productFpp5000Ti = context.Helper.GetProductById(Fpp5000Ti);
            var productFpp5000Ti13 = context.Helper.GetProductById(Fpp5000Ti13);

            productFpp5000Ti.Attributes.TryGet(_overrideAvailabilityStatusAttributeId, out string availability);
            string oldPanelName = _productNameHandler.GetNameByAspects(productFpp5000Ti, PropertyDefinitions.PanelCategory);
            string newPanelName = _productNameHandler.GetNameByAspects(productFpp5000Ti13, PropertyDefinitions.PanelCategory);
            // The raw availability text from product 74 is looked up in the current language
            // before it goes into the message.
            string localizedAvailability = _localizationService.GetValue(_languageService.CurrentLanguage.Key, availability);

            // Placeholder order is old panel name, old CTN, localized availability, new panel
            // name, new CTN, and the resource format must keep that order.
            return string.Format(Resources.UpdateExternalPowerSupplyUnit, oldPanelName, productFpp5000Ti.Ctn,
                localizedAvailability, newPanelName, productFpp5000Ti13.Ctn);
        }
    }
}
