using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Tests
{
    /// <summary>
    /// A small fire product data set: a system holds panels, a panel holds LSN loop modules, a loop
    /// holds detectors, sounders and flashers; a panel is powered through battery controllers with
    /// their batteries and housings, and through FPP power supplies. Every interface and attribute
    /// name that the fire rules and the model services look up is declared, so the rules can start
    /// on it.
    /// </summary>
    internal static class FireDataSet
    {
        public const int SystemId = 408;
        public const int PanelId = 2;
        public const int LoopId = 3;
        public const int DetectorId = 4;
        public const int DoubleDetectorId = 5;
        public const int PanelTypeId = 6;
        public const int UnusedAccessoryId = 7;
        public const int ExtensionId = 8;
        public const int SounderId = 9;
        public const int BcmId = 15;
        public const int BatteryPairId = 16;
        public const int HousingId = 17;
        public const int UpsId = 18;
        public const int BracketId = 19;
        public const int FppPowerId = 20;
        public const int FppId = 21;
        public const int TransmissionInterfaceId = 22;
        public const int FppOutputId = 23;
        public const int FlasherId = 24;

        /// <summary>Interfaces of the battery housing that the fire definitions do not name.</summary>
        private static readonly string[] HousingInterfaces = { "BatteryPairsInHousing", "BracketsToHousing" };

        /// <summary>Behaviours that every panel carries on one of its interfaces (named after the behaviour).</summary>
        public static readonly string[] PanelBehaviors = { "FpaPanelVaNetworkable", "AvenarPanelFw3VaNetworkable", "PremiumExtensions", "PremiumExtensionsAndAvenarKeypad", "Redundant8000VaNetwork", "TxFxVaNetworkable" };

        private static readonly string[] ModelServiceAttributes =
        {
            "RedundancySuffix", "AvoidSelection", "BOMSortingOrder", "TopSelectorAspectSkip", "ForceAvailability", "SkipTenderText",
            "TaxonomyAspectToPropertyMapping", "ViewTemplate", "BomCategoryFromParent", "PropertyDependentProduct", "PropertyPossibleValues",
            "TaxonomyPropertyTemplates", "PrefferedProductSelector", "AlternateConnectionRoot", "BomCategoryPrefix", "LevelDefinitions",
            "ScopedInterface", "ProductMirrors", "SupportsQuantity", "BehaviorProperties", "ErrorMessageProvider", "InfoProvider",
            "ProductCombinationNaming", "NamedProducts", "PropertyValueRange", "IsExpandable", "CountryDependentInterfaces", "InterfaceGroups",
            "ScopeBehavior", "LimitInterfaceGroup", "ProductInfoCategoryPrefix", "Properties", "RegisterErrorInView", "Removed",
            "PropertyDefaultValue", "IgnoreBomView", "LevelVirtualParent", "OverrideAvailabilityStatus", "PiecesInPackage", "SAPDataProviderName",
            "BomQuantityProviderName",
        };

        // names the fire rules look up as literals or through their own constants
        private static readonly string[] RuleNames = { "4CON", "4CONDrawing", "AccessoryDecorator", "ApplicationTitle", "AuxPowerSources", "BOMSortingOrder", "BatteryParameters", "BomNotAvailablePrefix", "BomTemplateName", "CZM", "CZMDrawing", "CanRemoteServicesError", "Count", "CountDecorator", "CurrentLine", "DeviceSynchronizationError", "DisabledElement", "DisabledElementDrawing", "DistributionHelper", "Element", "ElementDrawing", "ElementWithRI", "ElementWithRIDrawing", "EmptyModule", "EmptyModuleDrawing", "ErrorEnoMustBeAdded", "ErrorMustAddRedundancy", "ErrorRmlMustBeAdded", "ExcelTemplateDevicesColumn", "FPE5000UGM", "FPE5000UGMDrawing", "FWI", "FWIDrawing", "FileOpenError", "FindOrCreateMultiple", "FireBrigadeKeypadRedundancyError", "FireBrigadeRedundancy", "FpaPanelVaNetworkableInterfaceBehavior", "FpoGateNetworkToSystemInterfaceBehavior", "Homepage", "IgnoreAuxPowerOther", "ImportMenuItem", "InfoCanRemoveRedundancy", "InfoCheckEnoLocation", "InfoEnoAdded", "InfoEnoCanBeRemoved", "InfoRedundancyAdded", "InfoRmlAdded", "InfoRmlCanBeRemoved", "InputDecorator", "InputOutputDecorator", "InvalidAutmationId", "LicenceKey", "LicenceKeyDrawing", "Loop", "LoopDrawing", "LoopHighPerformance", "LoopHighPerformanceDrawing", "LoopParameters", "LsnElementsCalculatorFirmwareMessage", "LsnLimitInterfaceBehaviorError", "LsnLimitInterfaceBehaviorInfo", "MixStandardAndPremiumErrorMsgLatestVersion", "NAC", "NACDrawing", "NZM", "NZMDrawing", "NamedProducts", "NetworkingServiceDistanceModeError", "NetworkingServiceDistanceTechnologyError", "NetworkingServiceVaLimit", "NextLines", "NumberOfPortsAvailableError", "OPC", "OPCVA", "OutputDecorator", "OverrideAvailabilityStatus", "Panel", "PanelParameters", "PanelSystem", "PanelSystemDrawing", "PrefferedProductSelector", "PremiumExtensionsInterfaceBehavior", "PrimaryLine4CON", "ProductGroup", "ProductsOnBothLines", "ProjectNavigation", "ProviderName", "QuickStartContent", "QuickStartHeader", "RHV", "RHVDrawing", "RMH", "RMHDrawing", "RedundancyAddedDueToRedundantPanel", "RedundancyCanBeRemovedDueToRedundantPanel", "Redundant", "Redundant8000VaNetworkInterfaceBehavior", "RemoteKeypad", "RemoteKeypadDrawing", "RemoteServiceCanbusWarning", "SecondaryProductDecorator", "SecondaryProductTreeView", "SecondaryProductTreeViewDrawing", "SimpleModule", "SimpleModuleDrawing", "SynchronizationGroup", "SynchronizeTechnologyOrModeTransaction", "System", "SystemDrawing", "TTY", "TTYDrawing", "TaxonomySelection", "TreeViewTitle", "VA", "Vde0833_4con", "Vde0833_Dedication", "Vde0833_Extinguishing", "Vde0833_LimitLHD_I8R1", "Vde0833_ProductsNotCompliant", "Vde0833_SafetyFactor", "Vde0833_Supervision", "Vde0833_Transmission", "ViewTemplate", "ViewTemplateDecorators", "en", "ifc", "xlsx" };

        /// <summary>All names declared by the fire definitions, and the common ones the rules look up.</summary>
        public static readonly string[] Names = typeof(FireModelDefinitions).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(string))
            .Select(f => (string)f.GetValue(null))
            .Concat(new[] { PropertyDefinitions.NetworkingExtensionsInterface, PropertyDefinitions.PanelNetworkingElementsInterface })
            .Concat(ModelServiceAttributes)
            .Concat(RuleNames)
            .Where(n => !string.IsNullOrEmpty(n))
            .Distinct()
            .ToArray();

        // catalogue products that the fire rules know by their ids
        public static readonly int[] KnownProductIds = { 10, 38, 39, 40, 65, 66, 163, 318, 319, 376, 377, 399, 516, 586, 615, 616, 621, 622, 632 };

        // catalogue products that the fire rules know by their CTNs
        public static readonly string[] KnownCtns = { "FAH-425-T-R", "FCS-LHD-2EN", "FLM-420-4-CON", "FLM-420-I8R1-S", "FMF-ADP-TTY", "FPP-3000" };

        private static readonly HashSet<string> IntegerAttributes = new HashSet<string> { FireModelDefinitions.LoopElementsMultiplierAttribute, FireModelDefinitions.DetectionPointsAttribute, FireModelDefinitions.PowerTransmissionAttribute, FireModelDefinitions.PowerLossTransmissionAttribute, FireModelDefinitions.NetworkNodeAttribute, FireModelDefinitions.DetectorsCallPointsAttribute, FireModelDefinitions.DetectionPointsSwitchLimitAttribute, FireModelDefinitions.Vde0833DeviceAttribute, FireModelDefinitions.MaximumDetectionPointsAttribute };

        private static readonly HashSet<string> DoubleAttributes = new HashSet<string> { FireModelDefinitions.MaxStandbyCurrentAttribute, FireModelDefinitions.MaxAlarmCurrentAttribute, FireModelDefinitions.MaxAuxAlarmCurrentAttribute, FireModelDefinitions.MaxCableLengthAttribute, FireModelDefinitions.CurrentMultiplierAttribute };

        public static int InterfaceId(string name) => System.Array.IndexOf(Names, name) is int i && i >= 0 ? 1000 + i
            : System.Array.IndexOf(HousingInterfaces, name) is int h && h >= 0 ? 950 + h
            : 900 + System.Array.IndexOf(PanelBehaviors, name.Replace("Interface", string.Empty));

        public static int AttributeId(string name) => 5000 + System.Array.IndexOf(Names, name);

        public static DataModel Model()
        {
            // the tree: system > panel (PanelToSystem) > LSN loop module (ModulesToPanel) > detectors (LoopElementsToLoop)
            // the panel's batteries: battery controller modules (BCM) power the panel, each charges a battery pair that sits in a
            // housing of the panel, with a UPS and its bracket
            var tree = new HashSet<string> { FireModelDefinitions.PanelToSystem, FireModelDefinitions.LineModulesToPanel, FireModelDefinitions.LoopElementsToLoop, FireModelDefinitions.HousingsToPanel, "BracketsToHousing" };
            var behaviorInterfaces = PanelBehaviors.Select(b => b + "Interface").ToArray();
            var all = Names.Concat(behaviorInterfaces).Concat(HousingInterfaces).ToArray();
            var model = new DataModel
            {
                Version = 1,
                Products = new[]
                {
                    new Product { Id = SystemId, Name = "SYSTEM", Type = ProductTypes.Designer },
                    new Product { Id = PanelId, Name = FireModelDefinitions.PanelSystem, Type = ProductTypes.Block },
                    new Product { Id = LoopId, Name = FireModelDefinitions.LsnModule, Type = ProductTypes.Block },
                    new Product { Id = DetectorId, Name = "DETECTOR", Type = ProductTypes.Block },
                    new Product { Id = DoubleDetectorId, Name = "DETECTOR-2", Type = ProductTypes.Block },
                    new Product { Id = PanelTypeId, Name = FireModelDefinitions.ModularPanelTypeValue, Type = ProductTypes.Block },
                    new Product { Id = UnusedAccessoryId, Name = "ACCESSORY", Type = ProductTypes.Block },
                    new Product { Id = ExtensionId, Name = "EXTENSION", Type = ProductTypes.Block },
                    new Product { Id = SounderId, Name = "SOUNDER", Type = ProductTypes.Block },
                    new Product { Id = BcmId, Name = "BCM", Type = ProductTypes.Block },
                    new Product { Id = FppPowerId, Name = "FPP-POWER", Type = ProductTypes.Hub },
                    new Product { Id = FppId, Name = "FPP", Type = ProductTypes.Block },
                    new Product { Id = TransmissionInterfaceId, Name = "FPP-TI", Type = ProductTypes.Block },
                    new Product { Id = FppOutputId, Name = "FPP-OUTPUT", Type = ProductTypes.Block },
                    new Product { Id = FlasherId, Name = "FLASHER", Type = ProductTypes.Block },
                    new Product { Id = BatteryPairId, Name = "BATTERY-PAIR", Type = ProductTypes.Block },
                    new Product { Id = HousingId, Name = "HOUSING", Type = ProductTypes.Block },
                    new Product { Id = UpsId, Name = "UPS", Type = ProductTypes.Block },
                    new Product { Id = BracketId, Name = "BRACKET", Type = ProductTypes.Block },
                }.Concat(KnownProductIds.Select(id => new Product { Id = id, Name = "P" + id, Type = ProductTypes.Block }))
                .Concat(KnownCtns.Select((ctn, index) => new Product { Id = 2000 + index, Name = ctn, Type = ProductTypes.Block })).ToArray(),
                Interfaces = all
                    .Select(n => new Interface
                    {
                        Id = InterfaceId(n),
                        Name = n,
                        Type = tree.Contains(n) ? InterfaceTypes.Tree : InterfaceTypes.Constraint,
                        // the panel type follows the panel's PanelType property
                        Behavior = behaviorInterfaces.Contains(n) ? n.Substring(0, n.Length - "Interface".Length)
                            : n == FireModelDefinitions.PanelTypesToPanel ? "PropertyDependent"
                            : n == FireModelDefinitions.AuxPowerInterface ? "AuxPowerSource" : null,
                    })
                    .ToArray(),
                Attributes = Names.Select(n => new AttributeDeclaration { Id = AttributeId(n), Name = n, Type = IntegerAttributes.Contains(n) ? AttributeType.Integer : DoubleAttributes.Contains(n) ? AttributeType.Double : AttributeType.StringList }).ToArray(),
                AttributeAssignments = tree
                    .Select(n => new AttributeAssignment { FirstId = InterfaceId(n), SecondId = AttributeId("ScopedInterface"), Value = "Visible", Type = AttributeAssignmentType.Interface })
                    // power (primary) flows from the system to its panels, from a panel to its loops and from a loop to its detectors
                    .Concat(new[] { FireModelDefinitions.PanelToSystem, FireModelDefinitions.LineModulesToPanel, FireModelDefinitions.LoopElementsToLoop }.Select(n => new AttributeAssignment { FirstId = InterfaceId(n), SecondId = AttributeId(FireModelDefinitions.PowerTransmissionAttribute), Value = "1", Type = AttributeAssignmentType.Interface }))
                    // so does the power lost as heat
                    .Concat(new[] { FireModelDefinitions.PanelToSystem, FireModelDefinitions.LineModulesToPanel, FireModelDefinitions.LoopElementsToLoop }.Select(n => new AttributeAssignment { FirstId = InterfaceId(n), SecondId = AttributeId(FireModelDefinitions.PowerLossTransmissionAttribute), Value = "1", Type = AttributeAssignmentType.Interface }))
                    // the LSN module's power is worked out by the LSN power handler
                    .Append(new AttributeAssignment { FirstId = LoopId, SecondId = AttributeId(FireModelDefinitions.PowerHandlerAttribute), Value = "Lsn", Type = AttributeAssignmentType.Product })
                    // an LSN loop carries up to 200 mA in alarm and 50 mA in standby on 1600 m of cable, each auxiliary output up to 500 mA
                    .Concat(new[] { (FireModelDefinitions.MaxAlarmCurrentAttribute, "200"), (FireModelDefinitions.MaxStandbyCurrentAttribute, "50"), (FireModelDefinitions.MaxAuxAlarmCurrentAttribute, "500"), (FireModelDefinitions.MaxCableLengthAttribute, "1600"), (FireModelDefinitions.CurrentMultiplierAttribute, "1") }
                        .Select(a => new AttributeAssignment { FirstId = LoopId, SecondId = AttributeId(a.Item1), Value = a.Item2, Type = AttributeAssignmentType.Product }))
                    // the LSN module also feeds loop devices from its two auxiliary outputs
                    .Append(new AttributeAssignment { FirstId = LoopId, SecondId = AttributeId(FireModelDefinitions.AuxPowerSourceAttribute), Value = FireModelDefinitions.AuxPowerLSN, Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = InterfaceId(FireModelDefinitions.AuxPowerInterface), SecondId = AttributeId(FireModelDefinitions.PowerTransmissionAttribute), Value = "2", Type = AttributeAssignmentType.Interface })
                    // the panel's FPP power supplies feed devices from their auxiliary outputs
                    .Append(new AttributeAssignment { FirstId = FppPowerId, SecondId = AttributeId(FireModelDefinitions.AuxPowerSourceAttribute), Value = FireModelDefinitions.AuxPowerFPP, Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = FppPowerId, SecondId = AttributeId(FireModelDefinitions.PowerHandlerAttribute), Value = "Fpp5000", Type = AttributeAssignmentType.Product })
                    // the loop shows its currents
                    .Append(new AttributeAssignment { FirstId = LoopId, SecondId = AttributeId("Properties"), Value = "StandbyCurrent,AlarmCurrent,Aux1StandbyCurrent,Aux1AlarmCurrent,Aux1InrushCurrent,Aux2StandbyCurrent,Aux2AlarmCurrent,Aux2InrushCurrent", Type = AttributeAssignmentType.Product })
                    // the panel's installation is chosen on the panel
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId("Properties"), Value = FireModelDefinitions.InstallationTypeProperty, Type = AttributeAssignmentType.Product })
                    // a panel is a node of the panel network
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId(FireModelDefinitions.NetworkNodeAttribute), Value = "1", Type = AttributeAssignmentType.Product })
                    // the second detector takes two LSN elements on its loop
                    .Append(new AttributeAssignment { FirstId = DoubleDetectorId, SecondId = AttributeId(FireModelDefinitions.LoopElementsMultiplierAttribute), Value = "2", Type = AttributeAssignmentType.Product })
                    // each detector is one detection point, the double detector two
                    .Append(new AttributeAssignment { FirstId = DetectorId, SecondId = AttributeId(FireModelDefinitions.DetectionPointsAttribute), Value = "1", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = DoubleDetectorId, SecondId = AttributeId(FireModelDefinitions.DetectionPointsAttribute), Value = "2", Type = AttributeAssignmentType.Product })
                    // EN 54-2: a panel with more than 512 detectors and call points needs a redundant controller
                    .Append(new AttributeAssignment { FirstId = DetectorId, SecondId = AttributeId(FireModelDefinitions.DetectorsCallPointsAttribute), Value = "1", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId(FireModelDefinitions.DetectionPointsSwitchLimitAttribute), Value = "512", Type = AttributeAssignmentType.Product })
                    // a panel supervises at most 512 detection points, the networked system 8192
                    .Append(new AttributeAssignment { FirstId = SystemId, SecondId = AttributeId(FireModelDefinitions.MaximumDetectionPointsAttribute), Value = "8192", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId(FireModelDefinitions.MaximumDetectionPointsAttribute), Value = "512", Type = AttributeAssignmentType.Product })
                    // LSN elements allowed in the networked system, on a panel of this type and on a loop
                    .Concat(new[] { (SystemId, "8192"), (PanelTypeId, "1536"), (LoopId, "254") }.Select(m => new AttributeAssignment { FirstId = m.Item1, SecondId = AttributeId(FireModelDefinitions.MaximumLsnElementsAttribute), Value = m.Item2, Type = AttributeAssignmentType.Product }))
                    // the panel and the loop module that the distribution import places
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId("DistributionHelper"), Value = "Panel", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = LoopId, SecondId = AttributeId("DistributionHelper"), Value = "Loop", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = InterfaceId(FireModelDefinitions.PanelTypesToPanel), SecondId = AttributeId("BehaviorProperties"), Value = FireModelDefinitions.PanelTypeProperty, Type = AttributeAssignmentType.Interface })
                    // the housing's battery places form the battery pair's housing group; a panel comes with 7 Ah (wall) or 24 Ah batteries
                    .Append(new AttributeAssignment { FirstId = InterfaceId("BatteryPairsInHousing"), SecondId = AttributeId("InterfaceGroups"), Value = FireModelDefinitions.BatteryPairToHousingGroup, Type = AttributeAssignmentType.Interface })
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId("PropertyDefaultValue"), Value = "SmallBatteryCapacity/7,LargeBatteryCapacity/24", Type = AttributeAssignmentType.Product })
                    // the two transmission devices of the VDE 0833 rules
                    .Append(new AttributeAssignment { FirstId = 38, SecondId = AttributeId(FireModelDefinitions.Vde0833DeviceAttribute), Value = "1", Type = AttributeAssignmentType.Product })
                    .Append(new AttributeAssignment { FirstId = 39, SecondId = AttributeId(FireModelDefinitions.Vde0833DeviceAttribute), Value = "2", Type = AttributeAssignmentType.Product })
                    .ToArray(),
            };
            var assignments = new[]
                {
                    Host(SystemId, FireModelDefinitions.PanelToSystem, 32),
                    // the system keeps the fire brigade keypads that need a redundant panel
                    Host(SystemId, FireModelDefinitions.FireBrigadeKeypadRedundancyInterface, 32),
                    Child(PanelId, FireModelDefinitions.PanelToSystem),
                    Host(PanelId, FireModelDefinitions.LineModulesToPanel, 8),
                    Child(PanelId, FireModelDefinitions.PanelTypesToPanel),
                    Host(PanelId, FireModelDefinitions.AddressCardsToPanel, 4),
                    Host(PanelTypeId, FireModelDefinitions.PanelTypesToPanel, 1),
                    Child(LoopId, FireModelDefinitions.LineModulesToPanel),
                    Host(LoopId, FireModelDefinitions.LoopElementsToLoop, 254),
                    Child(DetectorId, FireModelDefinitions.LoopElementsToLoop),
                    Child(DoubleDetectorId, FireModelDefinitions.LoopElementsToLoop),
                    Child(SounderId, FireModelDefinitions.LoopElementsToLoop),
                    Host(LoopId, FireModelDefinitions.AuxPowerInterface, 254),
                    Child(SounderId, FireModelDefinitions.AuxPowerInterface),
                    // the FPP power supplies of a panel: each on the panel's FPP places, with a loop interface (TI) module, auxiliary
                    // outputs and its own battery pair
                    Child(FppPowerId, FireModelDefinitions.FPPPowerOfPanel),
                    Host(FppPowerId, FireModelDefinitions.AuxPowerInterface, 254),
                    Host(FppPowerId, FireModelDefinitions.FppRailConsumerInterface, 1),
                    Host(FppId, FireModelDefinitions.FppToPanelInterface, 1),
                    Host(FppId, FireModelDefinitions.FppTIModuleToFppInterface, 1),
                    Child(TransmissionInterfaceId, FireModelDefinitions.FppTIModuleToFppInterface),
                    Child(TransmissionInterfaceId, FireModelDefinitions.FppTIModuleToLoopInterface),
                    Host(LoopId, FireModelDefinitions.FppTIModuleToLoopInterface, 1),
                    Host(FppId, FireModelDefinitions.FppAuxOutputToFppInterface, 4),
                    Child(FppOutputId, FireModelDefinitions.FppAuxOutputToFppInterface),
                    Host(FppId, FireModelDefinitions.FppToBatteryPairInterface, 1),
                    Child(BatteryPairId, FireModelDefinitions.FppToBatteryPairInterface),
                    Host(FppId, FireModelDefinitions.BatteryPairToHousing, 1),
                    Child(FlasherId, FireModelDefinitions.LoopElementsToLoop),
                    Child(FlasherId, FireModelDefinitions.AuxPowerInterface),
                }
                .Concat(new[]
                {
                    Child(PanelId, FireModelDefinitions.PanelToBcm),
                    // no FPP power supply is used here, but the panel offers its places
                    Host(PanelId, FireModelDefinitions.FPP3000PowerOfPanel, 1),
                    Child(PanelId, FireModelDefinitions.Fpp3000ToPanelInterface),
                    Host(PanelId, FireModelDefinitions.FPPPowerOfPanel, 1),
                    Child(PanelId, FireModelDefinitions.FppToPanelInterface),
                    Host(BcmId, FireModelDefinitions.PanelToBcm, 1),
                    Host(PanelTypeId, FireModelDefinitions.LimitModulesToPanel_BCM, 4),
                    Child(BcmId, FireModelDefinitions.LimitModulesToPanel_BCM),
                    Host(PanelId, FireModelDefinitions.BCMPowerOfPanel, 1),
                    Child(BcmId, FireModelDefinitions.ModulesToRails),
                    Child(LoopId, FireModelDefinitions.ModulesToRails),
                    Host(BcmId, FireModelDefinitions.BcmAuxOutputToBcmInterface, 4),
                    Host(BcmId, FireModelDefinitions.BcmToBatteryPair, 2),
                    Child(BatteryPairId, FireModelDefinitions.BcmToBatteryPair),
                    Child(BatteryPairId, FireModelDefinitions.BatteryPairToHousing),
                    Child(BatteryPairId, "BatteryPairsInHousing"),
                    Host(PanelId, FireModelDefinitions.HousingsToPanel, 4),
                    Child(HousingId, FireModelDefinitions.HousingsToPanel),
                    Host(PanelId, FireModelDefinitions.PSHousing, 4),
                    Child(HousingId, FireModelDefinitions.PSHousing),
                    Host(HousingId, FireModelDefinitions.BatteryPairToHousing, 2),
                    Host(HousingId, "BatteryPairsInHousing", 2),
                    Host(HousingId, "BracketsToHousing", 2),
                    Host(BcmId, FireModelDefinitions.BcmRequiresUPS, 1),
                    Child(UpsId, FireModelDefinitions.BcmRequiresUPS),
                    Host(UpsId, FireModelDefinitions.UPSRequiresBrackets, 1),
                    Child(BracketId, FireModelDefinitions.UPSRequiresBrackets),
                    Child(BracketId, "BracketsToHousing"),
                })
                // an extension that needs the premium licence of an Avenar panel
                .Append(Child(ExtensionId, "PremiumExtensionsInterface"))
                // the panel's behaviour-driven interfaces (voice alarm networking, extensions), offered to the accessory
                .Concat(behaviorInterfaces.SelectMany(n => new[] { Host(PanelId, n, 1), Child(UnusedAccessoryId, n) }))
                .ToList();
            // the other interfaces are known to the model (by their down side) through the accessory, that no project uses
            var used = new HashSet<int>(assignments.Where(a => a.IsDownDirection).Select(a => a.SecondId));
            assignments.AddRange(Names.Where(n => !tree.Contains(n) && !used.Contains(InterfaceId(n))).Select(n => Child(UnusedAccessoryId, n)));
            model.InterfaceAssignments = assignments.ToArray();
            return model;
        }

        private static InterfaceAssignment Host(int productId, string interfaceName, int multiplicity) =>
            new InterfaceAssignment { FirstId = productId, SecondId = InterfaceId(interfaceName), IsDownDirection = false, Multiplicity = multiplicity };

        private static InterfaceAssignment Child(int productId, string interfaceName) =>
            new InterfaceAssignment { FirstId = productId, SecondId = InterfaceId(interfaceName), IsDownDirection = true, Multiplicity = 1 };

        /// <summary>Every product is offered in the neutral portfolio.</summary>
        public static Common.PIM.PimItem[] CatalogueItems()
        {
            return new[] { "SYSTEM", FireModelDefinitions.PanelSystem, FireModelDefinitions.LsnModule, "DETECTOR", "DETECTOR-2", FireModelDefinitions.ModularPanelTypeValue, "ACCESSORY", "EXTENSION", "SOUNDER", "FLASHER", "FPP-POWER", "FPP", "FPP-TI", "FPP-OUTPUT", "BCM", "BATTERY-PAIR", "HOUSING", "UPS", "BRACKET" }.Concat(KnownProductIds.Select(id => "P" + id)).Concat(KnownCtns)
                .Select(ctn => new Common.PIM.PimItem { Ctn = ctn, Property = "AvailabilityStatus", Aspects = new[] { "Available" }, Value = "EmeaPortfolio" })
                // the LSN current of a detector in standby and in alarm (mA)
                .Concat(new[] { ("MinLSNCurrCons", "0.5"), ("MaxLSNCurrCons", "2") }.Select(c => new Common.PIM.PimItem { Ctn = "DETECTOR", Property = c.Item1, Value = c.Item2 }))
                // a sounder on the loop draws its LSN current and, from the LSN module's auxiliary output, 10 mA in standby,
                // 40 mA in alarm and 100 mA when it switches on
                .Concat(new[] { ("MinLSNCurrCons", "0.5"), ("MaxLSNCurrCons", "1"), ("MinAuxCurr", "10"), ("MaxAuxCurr", "40"), ("InrushCurr", "100"), ("SuppTypeAuxPowerSupplySource", "LSN") }
                    .Select(c => new Common.PIM.PimItem { Ctn = "SOUNDER", Property = c.Item1, Value = c.Item2 }))
                // a flasher on the loop takes its auxiliary power from an FPP power supply
                .Concat(new[] { ("MinLSNCurrCons", "0.5"), ("MaxLSNCurrCons", "1"), ("MinAuxCurr", "20"), ("MaxAuxCurr", "100"), ("SuppTypeAuxPowerSupplySource", "FPP") }
                    .Select(c => new Common.PIM.PimItem { Ctn = "FLASHER", Property = c.Item1, Value = c.Item2 }))
                // the power dissipation of a detector and of the loop module
                .Append(new Common.PIM.PimItem { Ctn = "DETECTOR", Property = "PowerDissi", Value = "0.25" })
                .Append(new Common.PIM.PimItem { Ctn = FireModelDefinitions.LsnModule, Property = "PowerDissi", Value = "5" })
                .ToArray();
        }
    }
}
