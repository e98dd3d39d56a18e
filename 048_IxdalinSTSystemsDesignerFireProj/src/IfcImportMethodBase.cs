/*
 * Holds the steps both IFC import methods share: resolving an IFC device to a product, checking
 * the resulting distribution input list, and turning that list into the DistributionInput passed
 * to the solver. Import methods call ValidateDeviceInput before MapInputFromIfcToDistribution, so
 * the solver only receives lists that passed the checks. The WasCanceled flag is shared state:
 * Cancel sets it, and the derived Import methods reset it at the start and return null if it is
 * set once solving finishes.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IfcDevice = Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model.Device;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Base class that centralizes code that is shared by both IFC import methods.
    /// </summary>
    public class IfcImportMethodBase
    {
        private bool wasCanceled = false;
        private readonly ILocalizationService _localizationService;
        private readonly IModelHelper _modelHelper;
        private readonly ISystemSettingsValueGetter _defaultValueProvider;
        private readonly string _fileImportFailed;

        public bool WasCanceled
        {
            get => wasCanceled;
            set => wasCanceled = value;
        }

        public IfcImportMethodBase(
            ILocalizationService localizationService,
            IModelHelper modelHelper,
            ISystemSettingsValueGetter defaultValueProvider)
        {
            _localizationService = localizationService;
            _modelHelper = modelHelper;

            // The localized failure prefix is fetched once and reused as the first format argument
            // of every error message below.
            _fileImportFailed = _localizationService.GetValue(nameof(Resources.FileImportFailed));
            _defaultValueProvider = defaultValueProvider;
        }

        public ProductInfo RetrieveProductInfo(IfcDevice device)
        {
            // A missing key leaves productId null, which is treated like a blank id and rejected
            // as an invalid file format.
            device.Properties.TryGetValue(IfcCustomAttributes.ProductId, out object productId);
            if (productId == null || string.IsNullOrWhiteSpace(productId.ToString()))
            {
                throw new InvalidDataException(string.Format(Resources.FileInvalidFormat, _fileImportFailed));
            }

            // A present but non-numeric id, such as "abc", is not an error here: null is returned,
            // callers fall back to an empty CTN, and ValidateDeviceInput then rejects that device
            // as an unsupported product.
            if (!int.TryParse(productId.ToString(), out int productIdValue))
            {
                return null;
            }

            try
            {
                return _modelHelper.GetProductById(productIdValue);
            }
            catch (KeyNotFoundException)
            {
                // An id that parses but is unknown to the model is reported together with the
                // device's product name; if that name is absent, it formats as empty.
                device.Properties.TryGetValue(IfcCustomAttributes.Product, out object productName);
                throw new InvalidDataException(string.Format(Resources.DistributionProductNotSupportedMessage,
                    _fileImportFailed,
                    productName?.ToString()));
            }
        }

        public void ValidateDeviceInput(IEnumerable<DistributionIfcInputDevice> distributionIfcInputDevices)
        {
            string noDeviceError = string.Format(Resources.MissingDevicesMessage, _fileImportFailed);

            // Null and empty lists fail with the same message as a list whose quantities add up to
            // zero.
            if (distributionIfcInputDevices == null || !distributionIfcInputDevices.Any())
            {
                throw new InputDistributionException(noDeviceError);
            }

            int numberOfDevices = 0;
            int totalDevices = 0;
            foreach (var dev in distributionIfcInputDevices)
            {
                ++numberOfDevices;

                // Each quantity must lie in 0..32768 inclusive; a single zero is allowed here,
                // because only the total is required to be positive.
                if (dev.Quantity < 0 ||
                    dev.Quantity > 32768)
                {
                    throw new InputDistributionException(string.Format(
                        Resources.AutoDistIfcInvalidQuantityRangeMessage,
                        _fileImportFailed,
                        dev.Quantity,
                        32768));
                }

                if (string.IsNullOrEmpty(dev.PrimaryProductCtn))
                {
                    throw new InputDistributionException(string.Format(
                        Resources.DistributionProductNotSupportedMessage,
                        _fileImportFailed,
                        dev.PrimaryProductCtn));
                }

                totalDevices += dev.Quantity;
            }

            // For example, quantities 0 and 0 pass the per-device checks but total 0 and throw,
            // while quantities 3 and 5 give 8 and pass.
            if (totalDevices == 0)
            {
                throw new InputDistributionException(noDeviceError);
            }
        }

        public DistributionInput MapInputFromIfcToDistribution(IEnumerable<DistributionIfcInputDevice> ifcDevices, string projectName)
        {
            // The JSON round trip copies each IFC entry into a distribution device by matching
            // property names; Newtonsoft ignores properties that have no counterpart by default.
            var inputDevices = JsonConvert.DeserializeObject<List<DistributionInputDevice>>(JsonConvert.SerializeObject(ifcDevices));

            var distributionInputParameters = DistributionHelper.DefaultParameters;
            // The installation type comes from the system setting's default value as a string, and
            // the resulting parameters object is the only entry in Parameters.
            var installationType = _defaultValueProvider.GetPropertyDefaultValue(FireModelDefinitions.InstallationTypeProperty);
            distributionInputParameters.InstallationType = installationType.ToString();

            return new DistributionInput()
            {
                Devices = inputDevices,
                Parameters = new[] { distributionInputParameters },
                ProjectName = projectName
            };
        }

        public void Cancel()
        {
            // Only the flag is set; the Import methods read it after solving and then return null
            // instead of the project.
            WasCanceled = true;
        }
    }
}
