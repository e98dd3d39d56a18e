/*
 * Turns distribution input into a DistributionConfiguration: one or two products per device, then
 * a loop product and a panel product sized from the devices' LSN load. Handle transforms every
 * device and orders the device products by maximum alarm current, highest first. It then inserts
 * the loop and the panel at the front, so the final order is panel, loop, devices. Loop count
 * comes from aux standby current and LSN element totals, and panel count comes from loops per
 * panel. Each product carries its possible parent ids and a multiplicity read from the product
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
	internal class DistributionInputHandler
    {
		/// <summary>
		/// Aux standby current one loop can supply. GetLoopCount divides the total LSN aux current
		/// by it.
		/// </summary>
		private const int LsnAuxCapacity = 600;

		/// <summary>
		/// Elements one loop holds, used to round element totals up to whole loops.
		/// </summary>
		private const int LsnElementsInLoop = 254;

		/// <summary>
		/// Power source texts are compared and stored in this language's localized form.
		/// </summary>
		private const string DefaultLanguageCode = "en";
        private const string DefaultProjectCountry = "Default";
        private const string PanelTag = "Panel";
        private const string LoopTag = "Loop";

		private readonly IModelHelper _modelHelper;

		private readonly IPowerSchemePim _powerSchemePim;

		private readonly TreeCalculator _treeCalculator;

        private readonly ILocalizationService _localizationService;

        private readonly PowerSchemeDataService _powerSchemeDataService;

        public DistributionInputHandler(
            IModelHelper modelHelper, 
            IPowerSchemePim powerSchemePim, 
            TreeCalculator treeCalculator, 
            ILocalizationService localizationService, 
            PowerSchemeDataService powerSchemeDataService)
		{
			_modelHelper = modelHelper;
			_powerSchemePim = powerSchemePim;
			_treeCalculator = treeCalculator;
            _localizationService = localizationService;
            _powerSchemeDataService = powerSchemeDataService;
        }

        public DistributionConfiguration Handle(DistributionInput input)
        {
            DistributionConfiguration configuration = new DistributionConfiguration();

            foreach (DistributionInputDevice device in input.Devices)
            {
                TransformDevice(device, configuration);
            }

			// Ordering happens before the core products exist, so only devices are sorted.
			// OrderByDescending keeps input order among equal currents, so the two parts of a
			// split device stay adjacent.
			configuration.Products = configuration.Products.OrderByDescending(c => c.CurrentConsumption.MaxAlarmCurrentConsumption).ToList();

            DistributionInputParameters parameters = input.Parameters.First();
            // Inserting the loop and then the panel at index 0 leaves the panel first, and
            // Distribute places it under the system root.
            TransformCoreDevices(parameters, configuration);

            return configuration;
        }

		private void TransformCoreDevices(DistributionInputParameters inputParameters, DistributionConfiguration configuration)
		{
			int loopCount = GetLoopCount(inputParameters, configuration.Products);

			// The loop product takes its multiplicity on parent from the model, and that
			// multiplicity is the loops-per-panel divisor below.
			DistributionProduct loop = CreateDistributionProduct(GetProductInfoByTag(LoopTag), null, loopCount);
			configuration.Products.Insert(0, loop);

			ProductInfo panel = GetProductInfoByTag(PanelTag);
			// At least the requested minimum panels, otherwise loops divided by loops per panel,
			// rounded up: 9 loops at 4 per panel gives 3 panels.
			int panelCount = Math.Max(inputParameters.MinimumNumberPanels, (loopCount + loop.MultiplicityOnParent - 1) / loop.MultiplicityOnParent);

			DistributionProduct panelProduct = CreateDistributionProduct(panel, null, panelCount);
			// Installation type is set only on the panel and is applied as a node property during
			// distribution.
			panelProduct.Properties[FireModelDefinitions.InstallationTypeProperty] = inputParameters.InstallationType;
			configuration.Products.Insert(0, panelProduct);

			// ProjectCountry is written to the system root only when it differs from the default.
			if(inputParameters.ProjectCountry != DefaultProjectCountry)
			{
				configuration.SystemProperties["ProjectCountry"] = inputParameters.ProjectCountry;
			}
		}

		private int GetLoopCount(DistributionInputParameters inputParameters,
			List<DistributionProduct> products)
		{
			// Only LSN aux-powered products count, each contributing standby aux current times
			// quantity. The loop and panel are not yet in the list.
			decimal current = products.Sum(p =>
			{
				var auxSource = p.Properties.TryGetValue(FireModelDefinitions.AuxPowerSourceProperty, out var source) ? source.ToString() : null;
				if (!IsLsnAuxPowered(auxSource))
				{
					return decimal.Zero;
				}

				return p.CurrentConsumption.AuxLine.Standby * p.ExpectedQuantity;
			});

			// Rounded up: 1,500 divided by 600 gives 3 loops.
			var loopCountCurent = decimal.ToInt32(Math.Ceiling(current / LsnAuxCapacity));

			// Rounded up: 600 elements at 254 per loop gives 3.
			var loopCountElements = (products.Sum(p => p.LsnElementsCount) + LsnElementsInLoop - 1) / LsnElementsInLoop;

			// Whichever limit needs more loops wins, then the requested minimum applies. For
			// example, 3 loops by current and 3 by elements with a minimum of 4 gives 4.
			int loopCount = Math.Max(loopCountCurent, loopCountElements);

			return Math.Max(inputParameters.MinimumNumberLoops, loopCount);
        }

        private void TransformDevice(DistributionInputDevice device, DistributionConfiguration configuration)
        {
            // Devices with zero or negative quantity add nothing.
            if (device.Quantity < 1)
            {
                return;
            }

			ProductInfo primaryProduct = _modelHelper.FindMainProductByCtn(device.PrimaryProductCtn);
            if (primaryProduct == null)
            {
                string errorMessage = String.Format(Resources.DistributionProductNotSupportedMessage,
                    _localizationService.GetValue("FileImportFailed"), device.PrimaryProductCtn);
                throw new InputDistributionException(errorMessage);
            }

            // May fill the device's aux power source in place, so the checks below see the chosen
            // source.
            SetDefaultAuxIfMissing(device, primaryProduct);

            PowerSchemeCurrentData currentData = _powerSchemePim.GetCurrentConsumption(primaryProduct.Ctn);
            int lsnCount = _treeCalculator.GetLsnElementsCount(primaryProduct.Id);
			ProductInfo secondaryProduct = null;
			if (!String.IsNullOrEmpty(device.SecondaryProductCtn))
			{
				// The secondary product must be offered on the primary's first secondary interface
				// and match by exact, case-sensitive CTN.
				var secondaryInterface = primaryProduct.DownInterfaces.FirstOrDefault(i => _modelHelper.IsSecondaryInterface(i));
				secondaryProduct = secondaryInterface?.Products.FirstOrDefault(p => p.Ctn.Equals(device.SecondaryProductCtn, StringComparison.Ordinal));
				if (secondaryProduct == null)
				{
					string errorMessage = String.Format(Resources.DistributionInvalidSecondaryProduct,
						_localizationService.GetValue("FileImportFailed"),
						device.SecondaryProductCtn, device.PrimaryProductCtn);
					throw new InputDistributionException(errorMessage);
				}

				// LSN elements per item include the secondary product's elements.
				lsnCount += _treeCalculator.GetLsnElementsCount(secondaryProduct.Id);
			}

			bool isAux = IsLsnAuxPowered(device.AuxPowerSource);
			int partsCount = isAux ? 2 : 1; // split devices into two parts for the	LSN Aux we split the quantities, because we need for this products to have Aux1 and Aux2 Zone

			// A quantity of 5 split in two gives 2 with remainder 1, so part 0 gets 3 and part 1
			// gets 2. A quantity of 1 leaves part 1 with 0, and that part is still added.
			int quantity = Math.DivRem(device.Quantity, partsCount, out int remainder);
			for(int i = 0; i < partsCount; ++i)
			{
				int quantityInPart = remainder > i ? quantity + 1 : quantity;
				var prod = CreateDistributionProduct(primaryProduct, secondaryProduct, quantityInPart);
				
				// Both parts share the device's current data, while element counts scale with each
				// part's quantity.
				prod.LsnElementsCount = lsnCount * quantityInPart;
				prod.CurrentConsumption = currentData;

				if (!String.IsNullOrEmpty(device.AuxPowerSource))
				{
					prod.Properties[FireModelDefinitions.AuxPowerSourceProperty] = device.AuxPowerSource;
					if (isAux)
					{
						// set on each product alternative Zones for Aux1 and Aux2
						prod.Properties[FireModelDefinitions.ZonePredefinedProperty] = i == 0 ? FireModelDefinitions.AuxInputAux1 : FireModelDefinitions.AuxInputAux2;
					}
				}

				configuration.Products.Add(prod);
			}
        }

        /// <summary>
        /// Matches only the English text of the LSN aux power value, which is the same form
        /// SetDefaultAuxIfMissing stores.
        /// </summary>
        private bool IsLsnAuxPowered(string source)
        {
            return !String.IsNullOrEmpty(source)
                && source == _localizationService.GetValue(DefaultLanguageCode, FireModelDefinitions.AuxPowerLSN);
        }


        /// <summary>
        /// Acts only for products that draw aux alarm current and have no source given. Candidates
        /// are the products on the aux output interface, with the first model parent tried before
        /// them. The first candidate that is an allowed power source and has an aux power attribute
        /// sets the source to that attribute's English text. With no such candidate the source
        /// stays empty.
        /// </summary>
        private void SetDefaultAuxIfMissing(DistributionInputDevice input, ProductInfo product)
        {
            int auxPowerAttribute = _modelHelper.GetAttributeId(FireModelDefinitions.AuxPowerSourceAttribute);
            PowerSchemeProductInfo info = _powerSchemeDataService.GetProductInfo(product);
            if(info.CurrentData.AuxLine.Alarm > decimal.Zero && String.IsNullOrEmpty(input.AuxPowerSource))
            {
                List<ProductInfo> searchList = product.Interfaces[info.AuxOutputInterfaceID].Products.ToList();
                ProductInfo parent = _modelHelper.GetParents(product).FirstOrDefault();
                if(parent != null)
                {
                    searchList.Insert(0, parent);
                }

                foreach(var searchProduct in searchList)
                {
                    if (info.AllowedPowerSources.Contains(searchProduct.Id) && searchProduct.Attributes.TryGet(auxPowerAttribute, out String auxSource))
                    {
                        input.AuxPowerSource = _localizationService.GetValue(DefaultLanguageCode, auxSource);
                        return;
                    }
                }
            }
        }

		/// <summary>
		/// Possible parents are all model parents of the primary product, and Distribute searches
		/// them in configuration order.
		/// </summary>
		private DistributionProduct CreateDistributionProduct(ProductInfo primaryProduct, ProductInfo secondaryProduct, int quantity)
		{
			var parents = _modelHelper.GetParents(primaryProduct).Select(p => p.Id).ToList();
			int multiplicity = GetMultiplicity(primaryProduct, parents);
			int secondaryId = secondaryProduct?.Id ?? 0;

			return new DistributionProduct(primaryProduct.Id, secondaryId, parents, quantity, multiplicity);
		}

		/// <summary>
		/// Returns 0 for a product with no parents. Otherwise it takes the smallest backward
		/// multiplicity over the Limit down interfaces and the first tree down interface. Here -1
		/// loses to any other value and is returned only when all are -1. For example, a Limit of 8
		/// and a tree of 4 give 4.
		/// </summary>
		private int GetMultiplicity(ProductInfo primaryProduct, List<int> parents)
		{
            if (parents.Count == 0)
			{
				return 0;
			}

            var minLimit = -1;

            // Special handling for sibling products is needed, e.g. AAL
            primaryProduct
                .DownInterfaces
                .Where(i => i.Model.Behavior != null && i.Model.Behavior.Equals("Limit", StringComparison.Ordinal))
                .ForEach(i =>
                    {
                        var backwardInterface = _modelHelper.GetBackwardInterface(i);
                        if (minLimit == -1
                            || (backwardInterface.Multiplicity != -1
                                && backwardInterface.Multiplicity < minLimit))
                        {
                            minLimit = backwardInterface.Multiplicity;
                        }
                    });

            // First throws if the product has no tree down interface.
            InterfaceInfo treeInterface = _modelHelper.GetBackwardInterface(primaryProduct.DownInterfaces.First(i => i.IsTree));
			if (minLimit == -1 || (treeInterface.Multiplicity != -1 && treeInterface.Multiplicity < minLimit))
			{
				minLimit = treeInterface.Multiplicity;
			}

			return minLimit;
		}

		/// <summary>
		/// Picks the first model product whose DistributionHelper attribute equals the tag. First
		/// throws if no product has it.
		/// </summary>
		private ProductInfo GetProductInfoByTag(string tag)
        {
            int attrId = _modelHelper.GetAttributeId("DistributionHelper");
            return _modelHelper.AllProducts.First(p =>
            {
                return p.Attributes.TryGet(attrId, out string helper) && helper == tag;
            });
        }
    }
}
