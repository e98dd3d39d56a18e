/*
 * Sizes a fire panel's battery backup and builds the matching hardware in the model: battery
 * controller modules (BCMs), battery pairs, housings, UPS units, brackets, cables, and one aux
 * output node per used BCM output. Changes to the subscribed panel properties, and calls through
 * the power-handler entry points, queue the panel in the runtime pipeline. The pipeline then calls
 * Calculate(Node, SearchContext). That method reads the panel's currents, times and battery
 * capacity in GetRequired and caps the result at the panel type's limit. It then adds or removes
 * nodes, making at most one structural change per pass. Interface and attribute ids are looked up
 * once in the constructor and used as dictionary keys by every method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
	/// <summary>
	/// Acts as a pipeline calculator for panels and as the aux power source registered under the
	/// BCM source name; the power-handler methods only queue work and report aux current.
	/// </summary>
	internal class BatteriesCalculator : IRuntimeService, IPipelineCalculator, IAuxPowerHandler, IPowerHandler, IRuntimeChangePropertyObserver
	{
		/// <summary>
		/// Value a connection interface's power-transmission attribute must equal for
		/// RecalculateBcmAux to add that connection's node currents into the aux total.
		/// </summary>
		private const int AuxPowerInterfaceValue = 2;
		/// <summary>
		/// Source name reused as the tag in AuxProviderInfo and when assignments are handed to
		/// AuxHelper.SetAssignments.
		/// </summary>
		public string PowerSourceName => FireModelDefinitions.AuxPowerBCM;

		/// <summary>
		/// Offers no list of choices; null is returned for every node.
		/// </summary>
		public string[] GetPossibleValues(Node node)
		{
			return null;
		}

		/// <summary>
		/// Offers no default; null is returned for every node and source.
		/// </summary>
		public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
		{
			return null;
		}

		private readonly IRuntimeHelper _runtimeHelper;

		private readonly IRuntime _runtime;

		private readonly IModelHelper _modelHelper;

		private readonly IModelErrorRegister _modelErrorRegister;

		private readonly IRuntimeChangeController _runtimeChange;

		private readonly IPropertyDependentHandler _propertyDependentHandler;

		private readonly HousingCalculator _housingCalculator;

		private readonly IProductNameHander _productNameHander;

		private readonly PowerSchemeCalculator _powerSchemeCalculator;

		private readonly PowerSchemeDataService _powerSchemeData;

		private readonly BatteriesAuxDistributor _distributor;

		private readonly ILocalizationService _localizationService;

		private readonly PeakCurrentHandler _peakCurrentHandler;

		/// <summary>
		/// The id fields below are resolved by name in the constructor and serve as keys into
		/// Connections and ProductInfo.Interfaces; a name missing from the model definitions fails
		/// there or at the first lookup.
		/// </summary>
		private readonly int _panelToBcmId;

		private readonly int _bcmToBatteryPairId;

		private readonly int _batteryPairToHousingId;

		private readonly int _bcmRequiresUPSId;

		private readonly int _upsRequiresBracketsId;

		private readonly int _modulesToRailsId;

		private readonly int _bcmToBatteryCableId;

		private readonly int _bcmToUpsCableId;

		private readonly int _bcmPowerOfPanelId;

		private readonly int _panelToSystemId;

		private readonly int _panelTypesToPanelId;

		private readonly int _limitModulesToPanel_BCM;

		private readonly int _auxOutputToBcmInterfaceId;

		private readonly int _lineModulesToPanel;

		private readonly int _psHousingInterfaceId;

		private readonly int _powerTransmissionAttributeId;

		public BatteriesCalculator(IRuntime runtime, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChange, IModelHelper modelHelper, IModelErrorRegister modelErrorRegister, IPropertyDependentHandler propertyDependentHandler, HousingCalculator housingCalculator, IProductNameHander productNameHander, PowerSchemeCalculator powerSchemeCalculator, PowerSchemeDataService powerSchemeData, BatteriesAuxDistributor distributor, ILocalizationService localizationService, ILogger logger, ILocalizedRules localizedRules, PeakCurrentHandler peakCurrentHandler)
		{
			_runtimeHelper = runtimeHelper;
			_modelHelper = modelHelper;
			_modelErrorRegister = modelErrorRegister;
			_runtimeChange = runtimeChange;
			_runtime = runtime;
			_propertyDependentHandler = propertyDependentHandler;
			_housingCalculator = housingCalculator;
			_productNameHander = productNameHander;
			_powerSchemeCalculator = powerSchemeCalculator;
			_powerSchemeData = powerSchemeData;
			_distributor = distributor;
			_localizationService = localizationService;
			_peakCurrentHandler = peakCurrentHandler;
			// Each subscription routes a change of that property on any node to PropertyChanged,
			// which decides whether a panel must be recalculated.
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.InstallationTypeProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AlarmCurrentProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.StandbyCurrentProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AuxAlarmCurrentProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AuxStandbyCurrentProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AlarmTimeProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.StandbyTimeProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.BatterySizeProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.SmallBatteryCapacityProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LargeBatteryCapacityProperty, this);
			_runtimeChange.SubscribePropertyChanged(FireModelDefinitions.BatteryBufferProperty, this);
			// Ids are cached once, so every later calculation indexes by these integers instead of
			// resolving names again.
			_panelToBcmId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToBcm);
			_bcmToBatteryPairId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BcmToBatteryPair);
			_batteryPairToHousingId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BatteryPairToHousing);
			_bcmRequiresUPSId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BcmRequiresUPS);
			_upsRequiresBracketsId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.UPSRequiresBrackets);
			_modulesToRailsId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.ModulesToRails);
			_bcmToBatteryCableId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BcmToBatteryCable);
			_bcmToUpsCableId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BcmToUpsCable);
			_bcmPowerOfPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BCMPowerOfPanel);
			_panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
			_panelTypesToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
			_limitModulesToPanel_BCM = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LimitModulesToPanel_BCM);
			_auxOutputToBcmInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BcmAuxOutputToBcmInterface);
			_lineModulesToPanel = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel);
			_psHousingInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PSHousing);
			_powerTransmissionAttributeId = _modelHelper.GetAttributeId(FireModelDefinitions.PowerTransmissionAttribute);
		}

		/// <summary>
		/// ZoneChanged, Add and Calculate(Node) all delegate to RecalculateBcmAux; Add ignores the
		/// current data it is given.
		/// </summary>
		public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
		{
			return RecalculateBcmAux(auxSupply);
		}

		public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
		{
			return RecalculateBcmAux(node);
		}

		public PowerSchemeCurrentData Calculate(Node node)
		{
			return RecalculateBcmAux(node);
		}

		public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
		{
			ArgumentChecker.ThrowIfNullFast(change);
			// A node with a down-direction panel-to-system interface is treated as the panel
			// itself and queued directly.
			if (change.Node.ProductInfo.Interfaces.TryGetValue(_panelToSystemId, out var value) && value.IsDownDirection)
			{
				_runtime.AddToPipeline(this, change.Node);
			}
			else if (change.Node.ProductInfo.Interfaces.TryGetValue(_bcmPowerOfPanelId, out var value2) && value2.IsDownDirection)
			{
				// For the BCM power node, the first node on its BCMPowerOfPanel connection is
				// queued as the panel; an empty connection makes this index throw.
				_runtime.AddToPipeline(this, change.Node.Connections[_bcmPowerOfPanelId].Nodes[0]);
			}
		}

		/// <summary>
		/// Order matters: battery size must be set before GetRequired reads capacity, BCM
		/// back-links are restored before counting, and old errors from this source are cleared so
		/// only this pass's errors remain.
		/// </summary>
		public void Calculate(Node panel, SearchContext context)
		{
			ArgumentChecker.ThrowIfNullFast(panel);
			UpdateBatteryCapacity(panel);
			UpdateBcmsConnections(panel, context);
			UnregisterElementErros(panel);

			// GetConfigured reports whether the panel is rooted; an unrooted panel stops here
			// after the preparatory steps.
			if (!GetConfigured(panel, out var bcmConfigured, out var batteriesConfigured))
			{
				return;
			}

			// GetRequired also writes the count properties and may register consumer errors; it
			// returns null when no aux distribution was made.
			BcmRepresentation[] assignments = GetRequired(panel, bcmConfigured, out var bcmRequired, out var batteriesRequired);

			GetMaximum(panel, out var maxBcms, out var bcmProduct);
			// Caps both counts at the panel limit, with batteries at two per BCM; e.g. a limit of
			// 4, 6 BCMs and 11 batteries becomes 4 and 8, and an error is registered on the panel.
			if (bcmRequired > maxBcms)
			{
				bcmRequired = maxBcms;
				if (batteriesRequired > maxBcms * 2)
				{
					batteriesRequired = maxBcms * 2;
				}

				GenerateError(panel, maxBcms, bcmProduct);
			}

			// Only one structural change per pass: a BCM count change skips the battery handling
			// below, which runs only once the count already matches.
			if (bcmConfigured != bcmRequired)
			{
				AdjustBcmNumber(panel, bcmConfigured, bcmRequired, context);
			}
			else if (batteriesConfigured != batteriesRequired)
			{
				// Existing batteries are left to the housing calculator; only a panel without
				// batteries gets pairs built here.
				if (batteriesConfigured > 0)
				{
					RebuildPanelModel(panel, context);
				}
				else
				{
					ProcessBatteries(panel, batteriesRequired, context);
				}
			}

			// Assumes the connection now holds at least bcmRequired BCMs; the first bcmRequired
			// nodes are named and given aux outputs in position order.
			Connection panelBcmConnection = panel.Connections[_panelToBcmId];
			for (int i = 0; i < bcmRequired; i++)
			{
				Node bcm = panelBcmConnection.Nodes[i];
				// Names are numbered from 1, so index 0 becomes "<provider name> 1".
				bcm.PropertyBag.SetProperty("GivenName", $"{TextResources.Resources.AuxPowerBCMProviderName} {i + 1}");
				ObservableCollection<Node> bcmAuxNodes = bcm.Connections[_auxOutputToBcmInterfaceId].Nodes;
				InterfaceInfo auxInterface = bcm.Connections[_auxOutputToBcmInterfaceId].InterfaceInfo;

				// Only aux outputs with at least one consumer count; without assignments this is 0
				// and every aux node of the BCM is removed.
				var countAssigned = assignments == null ? 0 : assignments[i].Auxs.Where(a => a.Assigned.Count > 0).Count();
				// The live count is read on every loop because each Remove shrinks the collection;
				// nodes go from the front.
				while (bcm.Connections[_auxOutputToBcmInterfaceId].Nodes.Count > countAssigned)
				{
					_runtimeHelper.Remove(bcmAuxNodes.First(), context);
				}

				for (int assignment = 0; assignment < countAssigned; assignment++)
				{
					Node auxNode = null;
					// Existing aux nodes are reused by position; missing ones are created from the
					// interface's first product.
					if (bcmAuxNodes.Count <= assignment)
					{
						auxNode = _runtimeHelper.CreateNewAndConnect(auxInterface.Products.FirstOrDefault(), 1, auxInterface, bcm, context);
					}
					else
					{
						auxNode = bcmAuxNodes[assignment];
					}
					// Provider info carries the BCM number, the source name, the output number as
					// text and 0.
					var providerName = new AuxProviderInfo(i + 1, FireModelDefinitions.AuxPowerBCM, (assignment + 1).ToString(), 0);
					auxNode.PropertyBag.SetProperty(FireModelDefinitions.CalculatedName, providerName);
					// Consumers are grouped by product id, e.g. three nodes of product A and one
					// of B give (A,3) and (B,1); assignments is non-null here because
					// countAssigned is 0 otherwise.
					auxNode.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, new AuxAssignments(null,
						assignments[i].Auxs[assignment].Assigned.GroupBy(r => r.Node.ProductInfo.Id).Select(r => new AuxConsumerInfo(r.Key, r.Count()))));
					auxNode.CalculatedNode = true;
				}
			}

			if (assignments != null)
			{
				// Final assignments are published under the BCM source name only when the
				// distributor produced them.
				AuxHelper.SetAssignments<AuxSourceRepresentation>(assignments, FireModelDefinitions.AuxPowerBCM);
			}
		}

		/// <summary>
		/// Queues the supply's parent in the current transaction so the panel is recalculated, then
		/// returns the summed aux-line current with zero as the second part.
		/// </summary>
		private PowerSchemeCurrentData RecalculateBcmAux(Node auxSupply)
		{
			Node parent = _modelHelper.GetParent(auxSupply);
			if (parent != null)
			{
				_runtime.DoTransactionInCurrent(delegate (SearchContext s)
				{
					s.AddPipeline(this, parent);
				}, "RecalculateBcmAux");
			}

			PowerSchemeCurrent data = PowerSchemeCurrent.Zero;
			// Connections whose interface lacks the attribute, or has another value, are skipped.
			auxSupply.Connections.Values.Where(c => c.InterfaceInfo.Attributes.TryGet(_powerTransmissionAttributeId, out int transmission) && transmission == AuxPowerInterfaceValue).ForEach(delegate (Connection c)
			{
				c.Nodes.ForEach(delegate (Node n)
				{
					data += _powerSchemeCalculator.GetOutputCurrent(n).AuxLine;
				});
			});
			return new PowerSchemeCurrentData(data, PowerSchemeCurrent.Zero);
		}

		private void GenerateError(Node panel, int bcmMaximum, ProductInfo bcmProduct)
		{
			string bcmName = _productNameHander.GetCommonName(new[] { bcmProduct }, false);
			// Maps the panel type to a localization key; any other or missing type falls back to
			// the ModularFirePanel text.
			string text = panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty) switch
			{
				"LoopFirePanel" => _localizationService.GetValue("LoopFirePanel"),
				"AvenarCompactFirePanel" => _localizationService.GetValue("AvenarCompactFirePanel"),
				"AvenarModularFirePanel" => _localizationService.GetValue("AvenarModularFirePanel"),
				_ => _localizationService.GetValue("ModularFirePanel"),
			};

			// The message is formatted with the panel type text, the BCM limit and the BCM
			// product's common name, in that order.
			var message = string.Format(TextResources.Resources.MaximumModulesExceeded, text, bcmMaximum, bcmName);
			_modelErrorRegister.Register(panel, null, nameof(BatteriesCalculator), message, ErrorTypes.Syntax | ErrorTypes.Property);
		}

		/// <summary>
		/// Called only when no batteries exist. The pair interface of the first BCM, and the first
		/// possible product for it, are used for every BCM.
		/// </summary>
		private void ProcessBatteries(Node panel, int batteriesRequired, SearchContext context)
		{
			List<Node> modules = _modelHelper.GetInScopeChildren(panel);
			var bcmCollection = panel.Connections[_panelToBcmId].Nodes;
			var bcm = bcmCollection.First();
			InterfaceInfo toPairs = bcm.Connections[_bcmToBatteryPairId].InterfaceInfo;

			_propertyDependentHandler.GetPossibleProducts(bcm, toPairs, out var possibilities, panel);
			ProductInfo batteryPairType = possibilities.First();

			// Number of BCMs that get a single battery, the rest get two; e.g. 3 BCMs and 5
			// batteries give 6 - 5 = 1, so counts are 1, 2, 2.
			int addSingle = bcmCollection.Count * 2 - batteriesRequired;
			bcmCollection.Take(addSingle).ForEach(delegate (Node bcm)
			{
				_runtimeHelper.CreateNewAndConnect(batteryPairType, 1, toPairs, bcm, context);
			});
			bcmCollection.Skip(addSingle).ForEach(delegate (Node bcm)
			{
				_runtimeHelper.CreateNewAndConnect(batteryPairType, 2, toPairs, bcm, context);
			});

			// The pair just created on the first BCM fixes which housing interface group is
			// searched.
			var pair = bcm.Connections[_bcmToBatteryPairId].Nodes.First();
			var batteriesToHousings = _modelHelper.GetInterfaceGroup(pair.ProductInfo, FireModelDefinitions.BatteryPairToHousingGroup);

			// Existing in-scope children that some interface of the housing group accepts, each
			// paired with the first such interface.
			var availableSlots = modules.Select(s => new { inter = batteriesToHousings.FirstOrDefault(r => r.Products.Contains(s.ProductInfo)), node = s }).Where(s => s.inter != null).ToList();

			// All housing products reachable through the group, cheapest first, so new housings
			// are chosen by price.
			var possibleHousings = batteriesToHousings.SelectMany(r => r.Products, (i, p) => new { inter = i, product = p }).OrderBy(r => r.product.Model.Price).ToList();

			foreach (Node currentBcm in bcmCollection)
			{
				Node batteryPair = currentBcm.Connections[_bcmToBatteryPairId].Nodes.First();

				// An existing slot is used when it accepts the pair's product and count; it is
				// then removed so each existing housing takes at most one pair.
				var target = availableSlots.FirstOrDefault(h => _runtimeHelper.CanConnect(batteryPair.ProductInfo, batteryPair.Count, h.inter, h.node));
				if (target != null)
				{
					availableSlots.Remove(target);
					Accomodate(currentBcm, batteryPair, target.inter, target.node, context);
				}
				else
				{
					// Creates the cheapest housing whose interface multiplicity covers the pair
					// count; First throws if none does.
					var housingProduct = possibleHousings.First(s => s.product.Interfaces[s.inter.Id].Multiplicity >= batteryPair.Count);

					Node housing = _runtimeHelper.CreateNewAndConnect(housingProduct.product, 1, null, panel, context);
					InterfaceInfo psToHousing = housingProduct.product.Interfaces[_psHousingInterfaceId];
					// The new housing is also attached to the panel through the PSHousing
					// interface, in addition to the plain connection made when it was created.
					_runtimeHelper.Connect(housing, psToHousing, panel, context, -1);

					Accomodate(currentBcm, batteryPair, housingProduct.inter, housing, context);
				}
			}
		}

		/// <summary>
		/// Places a battery pair in a housing and adds what the BCM needs for it: a UPS, a bracket
		/// holding the UPS in that housing, and cables when the BCM sits elsewhere.
		/// </summary>
		private void Accomodate(Node bcm, Node battery, InterfaceInfo inter, Node housing, SearchContext context)
		{
			_runtimeHelper.Connect(battery, battery.ProductInfo.Interfaces[_batteryPairToHousingId], housing, context);
			_runtimeHelper.Connect(battery, inter, housing, context);

			InterfaceInfo bcmToUpsInterface = bcm.Connections[_bcmRequiresUPSId].InterfaceInfo;
			ProductInfo upsProduct = bcmToUpsInterface.Products.First();
			Node ups = _runtimeHelper.CreateNewAndConnect(upsProduct, 1, bcmToUpsInterface, bcm, context);
			InterfaceInfo upsToBracket = ups.Connections[_upsRequiresBracketsId].InterfaceInfo;
			var possibleBrackets = upsToBracket.Products;
			// The bracket must appear both in the UPS bracket interface and in one of the
			// housing's tree up-interfaces; First throws if no such pairing exists.
			var housingToBracketInterface = housing.ProductInfo.UpInterfaces.Where(s => s.IsTree).First(s => s.Products.Any(r => possibleBrackets.Contains(r)));
			var bracketProduct = housingToBracketInterface.Products.First(s => possibleBrackets.Contains(s));
			Node bracket = _runtimeHelper.CreateNewAndConnect(bracketProduct, 1, upsToBracket, ups, context);
			_runtimeHelper.Connect(bracket, bracket.Connections[housingToBracketInterface.Id].InterfaceInfo, housing, context);

			Node module = bcm.Connections[_modulesToRailsId].Nodes.FirstOrDefault();

			// Cables are added only when the BCM has a rail module and that module's parent is not
			// this housing; without a module no cables are made.
			if (module != null && _modelHelper.GetParent(module, out var _) != housing)
			{
				//create cable from Battery to BCM
				InterfaceInfo bcmToBatteryInterface = battery.Connections[_bcmToBatteryCableId].InterfaceInfo;
				ProductInfo productInfo2 = bcmToBatteryInterface.Products.First();
				// The battery cable quantity follows the pair's Count, so a two-battery pair gets
				// two cables.
				_runtimeHelper.CreateNewAndConnect(productInfo2, battery.Count, bcmToBatteryInterface, battery, context);

				//and from BCM to UPS
				InterfaceInfo bcmToUpsInterface2 = ups.Connections[_bcmToUpsCableId].InterfaceInfo;
				ProductInfo productInfo = bcmToUpsInterface2.Products.First();
				_runtimeHelper.CreateNewAndConnect(productInfo, ups.Count, bcmToUpsInterface2, ups, context);
			}
		}

		private void RebuildPanelModel(Node panel, SearchContext context)
		{
			// Leaves battery rework to the housing calculator by queuing the panel for it.
			_runtime.AddToPipeline(_housingCalculator, panel);
		}

		/// <summary>
		/// Removes surplus BCMs from the front of the connection, or creates the missing ones; e.g.
		/// 2 configured and 4 required adds 2.
		/// </summary>
		private void AdjustBcmNumber(Node panel, int bcmConfigured, int bcmRequired, SearchContext context)
		{
			Connection bcmConnection = panel.Connections[_panelToBcmId];
			if (bcmConfigured > bcmRequired)
			{
				int surplusBcmCount = bcmConfigured - bcmRequired;
				// ToList takes a snapshot first, because Remove changes the collection being
				// enumerated.
				bcmConnection.Nodes.Take(surplusBcmCount).ToList().ForEach(delegate (Node bcm)
				{
					_runtimeHelper.Remove(bcm, context);
				});
				return;
			}

			int missingBcmCount = bcmRequired - bcmConfigured;
			ProductInfo bcmProduct = bcmConnection.InterfaceInfo.Products.First();
			Enumerable.Repeat(panel, missingBcmCount).ForEach(delegate (Node _)
			{
				// New BCMs are created through the backward interface of the panel-to-BCM
				// connection, always from its first product.
				_runtimeHelper.CreateNewAndConnect(bcmProduct, 1, _modelHelper.GetBackwardInterface(bcmConnection.InterfaceInfo), panel, context);
			});
		}

		private bool GetConfigured(Node node, out int bcmConfigured, out int batteriesConfigured)
		{
			ObservableCollection<Node> bcmCollection = node.Connections[_panelToBcmId].Nodes;
			bcmConfigured = bcmCollection.Count();
			// Configured batteries are the summed Count of all pair nodes across BCMs, not the
			// number of pair nodes.
			IEnumerable<Node> batteries = bcmCollection.SelectMany((Node b) => b.Connections[_bcmToBatteryPairId].Nodes);
			batteriesConfigured = Enumerable.Sum(batteries, (Node r) => r.Count);
			// The counts are always filled in; the return value is only the panel's rooted flag.
			return node.IsRooted;
		}

		private BcmRepresentation[] GetRequired(Node panel, int bcmConfigured, out int bcmRequired, out int batteriesRequired)
		{
			BcmRepresentation[] result = null;
			Node node = panel.Connections[_bcmPowerOfPanelId].Nodes.FirstOrDefault();
			PowerSchemeCurrent bcmAux = PowerSchemeCurrent.Zero;
			List<AuxConsumer> auxConsumers = null;
			if (node != null)
			{
				// Aux consumers are gathered from the non-down connections of the BCM power node,
				// and their currents are summed into bcmAux.
				auxConsumers = AuxHelper.GetList(node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection).SelectMany(s => s.Nodes), _modelHelper, _powerSchemeCalculator);
				auxConsumers.ForEach(delegate (AuxConsumer s)
				{
					bcmAux += s.Current;
				});
			}
			else
			{
				auxConsumers = new List<AuxConsumer>();
			}

			ProductInfo bcmProduct = panel.ProductInfo.Interfaces[_panelToBcmId].Products[0];
			PowerSchemeCurrent bcmCurrent = _powerSchemeData.GetProductInfo(bcmProduct).CurrentData.PrimaryLine;
			PropertyBag propertyBag = panel.PropertyBag;

			// Rail current is the panel output minus the configured BCMs' own current and the BCM
			// power node's current, so the BCM count does not feed back into the sizing.
			PowerSchemeCurrent curretInRail = _powerSchemeCalculator.GetOutputCurrent(panel).PrimaryLine - bcmCurrent * bcmConfigured - ((node != null) ? _powerSchemeCalculator.GetOutputCurrent(node).PrimaryLine : PowerSchemeCurrent.Zero);
			// Modules not mounted on rails are added back, since their current is not included in
			// the panel output.
			curretInRail += GetDisconnectedModulesCurrent(panel);
			PowerSchemeCurrent system = curretInRail + bcmAux;

			// The BatterySize value set by UpdateBatteryCapacity selects the small or the large
			// capacity property; both casts assume the property types.
			int singleBatteryCapacity = ((string)propertyBag.GetProperty(FireModelDefinitions.BatterySizeProperty) == FireModelDefinitions.SmallBatterySizeValue) ? ((int)propertyBag.GetProperty(FireModelDefinitions.SmallBatteryCapacityProperty)) : ((int)propertyBag.GetProperty(FireModelDefinitions.LargeBatteryCapacityProperty));
			// Scaled by 1000, e.g. 12 gives 12000, matching the unit of the consumption totals it
			// is divided against.
			decimal singleBatteryCapacitymAh = 1000 * singleBatteryCapacity;
			AuxHelper.GetTimes(panel, out var alarmTime, out var standbyTime);
			// Required consumption is alarm current times alarm time plus standby current times
			// standby time, excluding the BCMs' own draw.
			decimal alarmPerBattery = system.Alarm * alarmTime + system.Standby * standbyTime;

			// Displayed backup adds the configured BCMs' draw back in, rounded to one decimal.
			decimal actualAlarm = Math.Round(system.Alarm + bcmCurrent.Alarm * bcmConfigured, 1);
			decimal actualStandby = Math.Round(system.Standby + bcmCurrent.Standby * bcmConfigured, 1);
			decimal actualBatteryBackup = (actualAlarm * alarmTime) + (actualStandby * standbyTime);

			SavePropertyToShow(panel, actualBatteryBackup);

			//calculate number of batteries per system for the required backup time
			int singedBatteriesRequired = (int)Math.Ceiling(alarmPerBattery / singleBatteryCapacitymAh);

			//calculate number of bcm per system for required backup time
			int doubleBatteriesRequired = (int)Math.Ceiling((decimal)singedBatteriesRequired / 2);

			//calculate number of bcm per system for required alarm current
			int currentRequired = (int)Math.Ceiling(system.Alarm / 6000);
			// Takes the larger of the two BCM counts, e.g. 3 batteries give ceiling(1.5) = 2 BCMs,
			// and never fewer than 1.
			bcmRequired = ((doubleBatteriesRequired > currentRequired) ? doubleBatteriesRequired : currentRequired);
			if (bcmRequired <= 0)
			{
				bcmRequired = 1;
			}

			// At least one battery per BCM, e.g. 1 battery and 2 BCMs becomes 2.
			batteriesRequired = (singedBatteriesRequired >= bcmRequired) ? singedBatteriesRequired : bcmRequired;
			// The distributor runs only for at most 8 BCMs and only when no consumer raised an
			// error; its result then decides both counts.
			if (bcmRequired <= 8 && CheckBadConsumers(panel, auxConsumers, curretInRail, alarmTime, standbyTime, singleBatteryCapacitymAh))
			{
				result = _distributor.Distribute(auxConsumers, curretInRail, alarmTime, standbyTime, singleBatteryCapacitymAh, bcmRequired, bcmCurrent);
				if (result != null)
				{
					bcmRequired = result.Length;
					// Each BCM gets one battery, plus one more for each BCM the distributor marked
					// as double.
					batteriesRequired = bcmRequired + result.Count(s => s.DoubleBattery);
				}
				else
				{
					// When no distribution is found, consumer assignments are cleared and the BCM
					// count is set to 9, while the battery count stays as computed above.
					auxConsumers.Select(a => a.Node).Distinct().ForEach(n => n.PropertyBag.SetProperty(FireModelDefinitions.AuxAssignments, null));
					bcmRequired = 9;
				}
			}

			// The stored battery count is twice batteriesRequired, e.g. 3 is stored as 6.
			panel.PropertyBag.SetProperty(FireModelDefinitions.BatteriesCountProperty, batteriesRequired * 2);
			panel.PropertyBag.SetProperty(FireModelDefinitions.BatteryControllersCountProperty, bcmRequired);
			_peakCurrentHandler.CalcAndSaveAuxIncPeakCurrent(panel, auxConsumers, PeakCurrentHandler.GetBcmAuxPeakProperties());

			return result;
		}

		/// <summary>
		/// Save backup capacity corresponding to configured alarm time and standby time property
		/// </summary>
		private void SavePropertyToShow(Node panel, decimal backupCapacity)
		{
			panel.PropertyBag.SetProperty(FireModelDefinitions.TotalBatteryBackupCapacityProperty, backupCapacity);
		}

		/// <summary>
		/// Sums the primary-line output of BCMs and line modules that have no rails connection.
		/// </summary>
		private PowerSchemeCurrent GetDisconnectedModulesCurrent(Node panel)
		{
			return panel.Connections[_panelToBcmId].Nodes.Concat(panel.Connections[_lineModulesToPanel].Nodes).Where((Node s) => s.Connections[_modulesToRailsId].Nodes.Count == 0).Aggregate(PowerSchemeCurrent.Zero, (PowerSchemeCurrent current, Node node) => current + _powerSchemeCalculator.GetOutputCurrent(node).PrimaryLine);
		}

		/// <summary>
		/// Spreads rail consumption over a fixed count of 8 BCMs to get per-BCM free capacity and
		/// free current, then checks every consumer; returns true only if none registered an error.
		/// </summary>
		private bool CheckBadConsumers(Node panel, List<AuxConsumer> auxConsumers, PowerSchemeCurrent railCurrent, decimal alarmTime, decimal standbyTime, decimal batteryCapacity)
		{
			int bcmCount = 8;
			// E.g. rail alarm 800, standby 400, times 0.5 and 24: (400 + 9600) / 8 = 1250.
			decimal totalConsumption = (railCurrent.Alarm * alarmTime + railCurrent.Standby * standbyTime) / bcmCount;

			var errorInfo = new CurrentInfo(
				alarmTime,
				standbyTime,
				batteryCapacity * 2 - totalConsumption,
				6000 - batteryCapacity / 18 - railCurrent.Alarm / bcmCount);

			bool error = false;
			foreach (AuxConsumer consumer in auxConsumers)
			{
				// The flag only ever changes to true, so one failing consumer keeps the result
				// false while the others are still checked and get their own errors.
				error = CheckErrors(ref error, consumer, errorInfo);
			}

			return !error;
		}

		/// <summary>
		/// The first of the five ordered checks that fails registers one error; the temporary
		/// inrush check then runs on its own and can add a second error.
		/// </summary>
		private bool CheckErrors(ref bool error, AuxConsumer consumer, CurrentInfo errorInfo)
		{
			if (consumer.SingleCurrent.CurrentDetails.MaxAlarm > 0m && consumer.SingleMaxInrushAlarm + consumer.SingleCurrent.CurrentDetails.MaxAlarm > 2800m)
			{
				RaiseError(consumer, TextResources.Resources.TotalAuxAlarmIncMaxAlarmCurrent, ref error, consumer.SingleMaxInrushAlarm + consumer.SingleCurrent.CurrentDetails.MaxAlarm, 2800m);
			}
			else if (consumer.SingleCurrent.CurrentDetails.PeakAlarm > 0m && consumer.SingleMaxInrushAlarm + consumer.SingleCurrent.CurrentDetails.PeakAlarm > 2800m)
			{
				RaiseError(consumer, TextResources.Resources.TotalAuxAlarmIncPeakCurrent, ref error, consumer.SingleMaxInrushAlarm + consumer.SingleCurrent.CurrentDetails.PeakAlarm, 2800m);
			}
			else if (consumer.SingleMaxInrushAlarm > 2800m)
			{
				RaiseError(consumer, TextResources.Resources.AuxLineExceedsCurrentLimit, ref error, consumer.SingleMaxInrushAlarm, 2800m);
			}
			else if (consumer.SingleMaxInrushAlarm > errorInfo.FreeCurrent)
			{
				RaiseError(consumer, TextResources.Resources.AuxLineExceedsCurrentLimitNoValues, ref error);
			}
			else if (consumer.SingleCurrent.Alarm * errorInfo.AlarmTime + consumer.SingleCurrent.Standby * errorInfo.StandbyTime > errorInfo.FreeCapacity)
			{
				RaiseError(consumer, TextResources.Resources.AuxLineExceedsCapacityLimit, ref error);
			}

			// The temporary inrush on the consumer's aux line is reduced by its override before
			// being compared with the limit.
			decimal tempOverride = AuxHelper.GetTempInrushOverride(consumer, _modelHelper);
			decimal tempIncAlarm = _powerSchemeCalculator.GetOutputCurrent(consumer.Node).AuxLine.CurrentDetails.TemporaryInrush - tempOverride;
			if (tempIncAlarm > 2800m)
			{
				string errorMessage = $"{string.Format(TextResources.Resources.TotalInrushCurrentExceeded, tempIncAlarm, 2800m)}";
				_modelErrorRegister.Register(consumer.Node, null, nameof(BatteriesCalculator), errorMessage, ErrorTypes.Syntax | ErrorTypes.Property);
				error = true;
			}

			return error;
		}

		/// <summary>
		/// With values, the message arguments are the BCM text, val1, val2 and the node's full
		/// name; without them, only the BCM text and the full name. Callers that pass val1 also
		/// pass val2.
		/// </summary>
		private void RaiseError(AuxConsumer consumer, string errorMsg, ref bool error, decimal? val1 = null, decimal? val2 = null)
		{
			string text = _productNameHander.GetFullName(consumer.Node);
			_modelErrorRegister.Register(consumer.Node, null, nameof(BatteriesCalculator), val1.HasValue ? string.Format(errorMsg, TextResources.Resources.AuxPowerBCM, val1.Value, val2.Value, text) : string.Format(errorMsg, TextResources.Resources.AuxPowerBCM, text), ErrorTypes.Syntax | ErrorTypes.Property);
			error = true;
		}

		private void GetMaximum(Node node, out int bcmMaximum, out ProductInfo bcmProduct)
		{
			// The limit comes from the first panel type node; its interface multiplicity is the
			// maximum and its first product names the BCM. A panel without a type node throws
			// here.
			var limitation = node.Connections[_panelTypesToPanelId].Nodes.First().ProductInfo.Interfaces[_limitModulesToPanel_BCM];
			bcmProduct = limitation.Products[0];
			bcmMaximum = limitation.Multiplicity;
		}

		private void UpdateBatteryCapacity(Node panel)
		{
			PropertyBag propertyBag = panel.PropertyBag;
			// Wall installation selects the small battery size and enables only the small capacity
			// property; any other value selects the large one.
			bool isSmall = (string)propertyBag.GetProperty(FireModelDefinitions.InstallationTypeProperty) == FireModelDefinitions.WallInstallationTypeValue;
			propertyBag.SetProperty(FireModelDefinitions.BatterySizeProperty, isSmall ? FireModelDefinitions.SmallBatterySizeValue : FireModelDefinitions.LargeBatterySizeValue);
			propertyBag.EnableProperty(FireModelDefinitions.SmallBatteryCapacityProperty, isSmall);
			propertyBag.EnableProperty(FireModelDefinitions.LargeBatteryCapacityProperty, !isSmall);
		}

		private void UpdateBcmsConnections(Node panel, SearchContext context)
		{
			ObservableCollection<Node> bcms = panel.Connections[_panelToBcmId].Nodes;
			InterfaceInfo panelToBcmInterface = panel.Connections[_panelToBcmId].InterfaceInfo;
			bcms.ForEach(delegate (Node b)
			{
				b.CalculatedNode = true;
				// A BCM without a link back to the panel is reconnected, so the counts and names
				// in Calculate see it.
				if (b.Connections[_panelToBcmId].Nodes.Count == 0)
				{
					_runtimeHelper.Connect(panel, panelToBcmInterface, b, context);
				}
			});
		}

		private void UnregisterElementErros(Node panel)
		{
			// Clears errors from this source on the panel's children and on the panel, so fixed
			// problems do not remain listed after the new pass.
			_modelHelper.GetChildren(panel).Where(x => x.Errors.ErrorsList.Any(e => e.SourceId == nameof(BatteriesCalculator))).ForEach((Node item) => _modelErrorRegister.Unregister(item, nameof(BatteriesCalculator)));
			if (panel.Errors.ErrorsList.Any(e => e.SourceId == nameof(BatteriesCalculator)))
				_modelErrorRegister.Unregister(panel, nameof(BatteriesCalculator));
		}

		/// <summary>
		/// Holds the times and the per-BCM free capacity and free current that CheckErrors compares
		/// each consumer against.
		/// </summary>
		private class CurrentInfo
		{
			public decimal AlarmTime { get; set; }

			public decimal StandbyTime { get; set; }

			public decimal FreeCapacity { get; set; }

			public decimal FreeCurrent { get; set; }

			public CurrentInfo(decimal alarmTime, decimal standbyTime, decimal freeCapacity, decimal freeCurrent)
			{
				AlarmTime = alarmTime;
				StandbyTime = standbyTime;
				FreeCapacity = freeCapacity;
				FreeCurrent = freeCurrent;
			}
		}
	}
}
