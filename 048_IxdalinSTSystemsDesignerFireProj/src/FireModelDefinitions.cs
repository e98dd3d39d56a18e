using System.Windows.Media;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Holds the shared keys for fire panel design: element, property, relation, attribute and category
/// names. Any persisted model or product data only matches these keys while the string values stay
/// exactly as written. Renaming a member is harmless, but changing a value breaks every match
/// against existing data.
/// </summary>
public class FireModelDefinitions
{
    #region Model elements

    /// <summary>
    /// The values in this region are const, so they are compiled into every assembly that reads
    /// them. Changing one has no effect in those assemblies until they are rebuilt. The static
    /// readonly fields further down are read at run time instead.
    /// </summary>
    public const string PanelSystem = "_PanelSystem";
    public const string LsnModule = "LSN 0300 A";
    public const string DefaultSelectorType = "Default";
    public const string LanguageBasedSelectorType = "LanguageBased";
    public const string LoopPanelTypeValue = "LoopFirePanel";
    public const string ModularPanelTypeValue = "ModularFirePanel";
    public const string ModularFirePanelPreconfiguredValue = "ModularFirePanelPreconfigured";
    public const string AvenarModularFirePanelValue = "AvenarModularFirePanel";
    public const string AvenarCompactFirePanelValue = "AvenarCompactFirePanel";

    #endregion

    #region Model properties

    public static readonly string PanelLanguageProperty = "PanelLanguage";
    public static readonly string InstallationTypeProperty = "InstallationType";
    public static readonly string InstallationParametersProperty = "InstallationParameters";
    public static readonly string RedundantPanelProperty = "RedundantPanel";
    public static readonly string AutomaticRedundantPanelProperty = "AutomaticRedundantPanel";
    public static readonly string DetectionPointsForFutureProperty = "DetectionPointsForFuture";
    public static readonly string AddressCardsProperty = "AddressCards";
    public static readonly string PanelModulesProperty = "PanelModules";
    public static readonly string MaxPanelModulesProperty = "MaxPanelModules";
    public static readonly string PanelModulesForFutureProperty = "PanelModulesForFuture";
    public static readonly string StandbyTimeProperty = "StandbyTime";
    public static readonly string AlarmTimeProperty = "AlarmTime";
    public static readonly string BatterySizeProperty = "BatterySize";
    public static readonly string SmallBatteryCapacityProperty = "SmallBatteryCapacity";
    public static readonly string LargeBatteryCapacityProperty = "LargeBatteryCapacity";
    public static readonly string BatteryCapacityProperty = "BatteryCapacity";
    public static readonly string BatteriesCountProperty = "BatteriesCount";
    public static readonly string BatteryControllersCountProperty = "BatteryControllersCount";
    public static readonly string PanelTypeProperty = "PanelType";
    public static readonly string FirstPanelTypeProperty = "FirstPanelType";
    /// <summary>
    /// Has the same value as AuxPowerSourceAttribute.
    /// </summary>
    public static readonly string AuxPowerSourceProperty = "AuxPowerSource";
    public static readonly string ZonePredefinedProperty = "ZonePredefined";
    public static readonly string ZoneUserDefinedProperty = "ZoneUserDefined";
    public static readonly string PremiumLicenseProperty = "PremiumLicense";
    public static readonly string PremiumLicensePropertyIsReadOnly = "PremiumLicenseIsReadOnly";
    public static readonly string PremiumLicenseCommentProperty = "PremiumLicenseComment";
    public static readonly string PremiumLicenseCommentPropertyIsReadOnly = "PremiumLicenseCommentIsReadOnly";
    public static readonly string IndividualControlProperty = "IndividualControl";
    public static readonly string BatteryBufferProperty = "BatteryBuffer";
    public static readonly string BatteryBufferPropertyIsReadOnly = "BatteryBufferIsReadOnly";
    public static readonly string BatteryBackupCapacityProperty = "BatteryBackupCapacity";
    public static readonly string TotalBatteryBackupCapacityProperty = "TotalBatteryBackupCapacity";

    public static readonly string NetworkingModeProperty = "NetworkingMode";

    #endregion

    #region AuxPowerSource

    /// <summary>
    /// This is the literal text "Null", not a null reference. Checks for "no aux source" must
    /// compare against this string.
    /// </summary>
    public static readonly string AuxPowerSourceNull = "Null";
    public static readonly string AuxInputAux1 = "AuxInputAux1";
    public static readonly string AuxInputAux2 = "AuxInputAux2";
    public static readonly string AuxInputAux12 = "AuxInputAux12";
    public static readonly string AuxPowerENO = "AuxPowerENO";
    public static readonly string AuxPowerTTY = "AuxPowerTTY";
    /// <summary>
    /// Has the same value as AuxPower4ConInterface, so a string compare cannot tell the two apart.
    /// </summary>
    public static readonly string AuxPower4CON = "AuxPower4CON";
    public static readonly string AuxPowerLSN = "AuxPowerLSN";
    public static readonly string AuxPowerCZM = "AuxPowerCZM";
    public static readonly string AuxPowerFPP = "AuxPowerFPP";
    public static readonly string AuxPowerFPP3000 = "AuxPowerFPP3000";
    public static readonly string AuxPowerBCM = "AuxPowerBCM";
    public static readonly string AuxPowerRail = "AuxPowerRail";
    public static readonly string AuxPowerOther = "AuxPowerOther";
    public static readonly string AuxPowerOutput = "AuxPowerOutputProviderName";
    public static readonly string AuxPowerOutputForFPP3000 = "AuxPowerOutputForFPP3000ProviderName";
    public static readonly string AuxPowerOtherTooltip = "AuxPowerOtherTooltip";

    public static readonly string ThirdPartyNotice = "ThirdPartyNotice";

    public static readonly string CalculatedName = "CalculatedName";
    public static readonly string AuxAssignments = "AuxAssignments";

    public static readonly string PanelLanguageBE = "PanelLanguageBE";
    public static readonly string PanelLanguageCZ = "PanelLanguageCZ";
    public static readonly string PanelLanguageDE = "PanelLanguageDE";
    public static readonly string PanelLanguageES = "PanelLanguageES";
    public static readonly string PanelLanguageEXP = "PanelLanguageEXP";
    public static readonly string PanelLanguageGR = "PanelLanguageGR";
    public static readonly string PanelLanguageHU = "PanelLanguageHU";
    public static readonly string PanelLanguageIT = "PanelLanguageIT";
    public static readonly string PanelLanguageNL = "PanelLanguageNL";
    public static readonly string PanelLanguagePL = "PanelLanguagePL";
    public static readonly string PanelLanguagePT = "PanelLanguagePT";
    public static readonly string PanelLanguageRO = "PanelLanguageRO";
    public static readonly string PanelLanguageRU = "PanelLanguageRU";
    public static readonly string PanelLanguageTR = "PanelLanguageTR";
    public static readonly string PanelLanguageZA = "PanelLanguageZA";
    public static readonly string PanelLanguageAPR = "PanelLanguageAPR";
    public static readonly string PanelLanguageDK = "PanelLanguageDK";
    public static readonly string PanelLanguageSK = "PanelLanguageSK";
    public static readonly string PanelLanguageSE = "PanelLanguageSE";
    /// <summary>
    /// Installation type options for InstallationTypeProperty.
    /// </summary>
    public static readonly string WallInstallationTypeValue = "Wall";
    public static readonly string FrameInstallationTypeValue = "Frame";
    /// <summary>
    /// Installation parameter options for InstallationParametersProperty.
    /// </summary>
    public static readonly string RackInstallationParameterValue = "RackInstallationParameterValue";
    public static readonly string DinRailInstallationParameterValue = "DinRailInstallationParameterValue";
    public static readonly string StandardInstallationParameterValue = "StandardInstallationParameterValue";
    /// <summary>
    /// Redundancy options, read through RedundantPanelProperty.
    /// </summary>
    public static readonly string RedundancyNoneValue = "RedundancyNoneValue";
    public static readonly string RedundancyViaPanelValue = "RedundancyViaPanelValue";
    public static readonly string RedundancyViaKeypadValue = "RedundancyViaKeypadValue";
    /// <summary>
    /// Battery size options for BatterySizeProperty.
    /// </summary>
    public static readonly string SmallBatterySizeValue = "SmallBatterySize";
    public static readonly string LargeBatterySizeValue = "LargeBatterySize";
    public static readonly string LoopBufferProperty = "LoopBuffer";
    public static readonly string ConnectedNodeRedundancyProperty = "ConnectedNodeRedundancy";

    #endregion

    #region Taxonomy
    public static readonly string Taxonomy_ModulesToPanel_Type = "Taxonomy_ModulesToPanel_Type";
    #endregion Taxonomy

    #region Product properties

    public static readonly string CrossSectionProperty = "CrossSection";
    public static readonly string CrossSectionCommentProperty = "CrossSectionComment";
    public static readonly string LinearBeamDetectorCommentProperty = "LinearBeamDetectorComment";
    /// <summary>
    /// The member name and the stored key differ. Data is matched by the value
    /// "ProductConnectionsComment".
    /// </summary>
    public static readonly string LinearHeatAndBeamDetectorCommentProperty = "ProductConnectionsComment";
    public static readonly string BackupEnergyCalculationCommentProperty = "BackupEnergyCalculationComment";
    public static readonly string SignalingHighPerformanceCommentProperty = "SignalingHighPerformanceComment";
    public static readonly string CableResistanceProperty = "CableResistance";
    public static readonly string CableResistanceCommentProperty = "CableResistanceComment";
    public static readonly string FireProtectEquipCommentProperty = "FireProtectEquipComment";
    public static readonly string DamperCommentProperty = "DamperComment";

    /// <summary>
    /// Has the same value as DetectionPointsAttribute. The same key text is used both as a property
    /// and as an attribute.
    /// </summary>
    public static readonly string DetectionPointsProperty = "DetectionPoints";
    public static readonly string MaxDetectionPointsProperty = "MaxDetectionPoints";

    public static readonly string DetectionPointsInitializedProperty = "DetectionPointsInitialized";
    public static readonly string DetectorsCallPointsAttribute = "DetectorsCallPoints";

    public static readonly string SumDetectorsCallPointsProperty = "SumDetectorsCallPoints";

    public static readonly string MaxDetectorsCallPointsProperty = "MaxDetectorsCallPoints";

    public static readonly string DetectorsCallPointsInitializedProperty = "DetectorsCallPointsInitialized";

    public static readonly string LsnElementsProperty = "LsnElements";

    public static readonly string MaxLsnElementsProperty = "MaxLsnElements";

    public static readonly string LsnElementsInitializedProperty = "LsnElementsInitialized";

    public static readonly string CurrentCalculatedProperty = "CurrentCalculated";
    public static readonly string PowerNodeCalculationProperty = "PowerNodeCalculation";

    public static readonly string StandbyCurrentProperty = "StandbyCurrent";

    public static readonly string AlarmCurrentProperty = "AlarmCurrent";

    public static readonly string StandbyCurrentAmpProperty = "StandbyCurrentAmp";

    public static readonly string AlarmCurrentAmpProperty = "AlarmCurrentAmp";

    public static readonly string TotalStandbyCurrentProperty = "TotalStandbyCurrent";

    public static readonly string TotalAlarmCurrentProperty = "TotalAlarmCurrent";

    public static readonly string TotalStandbyCurrentAmpProperty = "TotalStandbyCurrentAmp";

    public static readonly string TotalAlarmCurrentAmpProperty = "TotalAlarmCurrentAmp";

    public static readonly string AuxStandbyCurrentProperty = "AuxStandbyCurrent";

    public static readonly string AuxAlarmCurrentProperty = "AuxAlarmCurrent";

    public static readonly string Aux1AlarmCurrentProperty = "Aux1AlarmCurrent";

    public static readonly string Aux2AlarmCurrentProperty = "Aux2AlarmCurrent";

    public static readonly string Aux1InrushCurrentProperty = "Aux1InrushCurrent";

    public static readonly string Aux2InrushCurrentProperty = "Aux2InrushCurrent";

    public static readonly string Aux1StandbyCurrentProperty = "Aux1StandbyCurrent";

    public static readonly string Aux2StandbyCurrentProperty = "Aux2StandbyCurrent";

    public static readonly string Aux1StandbyIncPeakCurrentProperty = "Aux1StandbyIncPeakCurrent";

    public static readonly string Aux1AlarmIncPeakCurrentProperty = "Aux1AlarmIncPeakCurrent";

    public static readonly string Aux1InrushIncPeakCurrentProperty = "Aux1InrushIncPeakCurrent";

    public static readonly string Aux2StandbyIncPeakCurrentProperty = "Aux2StandbyIncPeakCurrent";

    public static readonly string Aux2AlarmIncPeakCurrentProperty = "Aux2AlarmIncPeakCurrent";

    public static readonly string Aux2InrushIncPeakCurrentProperty = "Aux2InrushIncPeakCurrent";

    public static readonly string AuxBcmStandbyIncPeakCurrentProperty = "AuxBcmStandbyIncPeakCurrent";

    public static readonly string AuxBcmAlarmIncPeakCurrentProperty = "AuxBcmAlarmIncPeakCurrent";

    public static readonly string AuxBcmInrushIncPeakCurrentProperty = "AuxBcmInrushIncPeakCurrent";

    public static readonly string AuxFppStandbyIncPeakCurrentProperty = "AuxFppStandbyIncPeakCurrent";

    public static readonly string AuxFppAlarmIncPeakCurrentProperty = "AuxFppAlarmIncPeakCurrent";

    public static readonly string AuxFppInrushIncPeakCurrentProperty = "AuxFppInrushIncPeakCurrent";

    public static readonly string AuxFpp3000StandbyIncPeakCurrentProperty = "AuxFpp3000StandbyIncPeakCurrent";

    public static readonly string AuxFpp3000AlarmIncPeakCurrentProperty = "AuxFpp3000AlarmIncPeakCurrent";

    public static readonly string AuxFpp3000InrushIncPeakCurrentProperty = "AuxFpp3000InrushIncPeakCurrent";

    public static readonly string VoltageDropProperty = "VoltageDrop";

    public static readonly string CableLengthRecommendedProperty = "CableLengthRecommended";

    public static readonly string CableLengthPotentialProperty = "CableLengthPotential";

    /// <summary>
    /// Has the same value as MaxAlarmCurrentAttribute.
    /// </summary>
    public static readonly string MaxAlarmCurrentProperty = "MaxAlarmCurrent";

    public static readonly string MaxAuxCurrentProperty = "MaxAuxCurrent";

    /// <summary>
    /// Has the same value as MaxCableLengthAttribute.
    /// </summary>
    public static readonly string MaxCableLengthProperty = "MaxCableLength";

    public static readonly string PowerLossCurrentProperty = "PowerLossCurrent";

    public static readonly string NonIsolatedCableLengthProperty = "NonIsolatedCableLength";

    public static readonly string NonIsolatedCableCrossSectionProperty = "NonIsolatedCableCrossSection";

    public static readonly string PowerSchemeCurrentOverride = "PowerSchemeCurrentOverride";

    public static readonly string InputsExpandedProperty = "InputsExpanded";

    public static readonly string OutputsExpandedProperty = "OutputsExpanded";

    public static readonly string I2m1OutputsExpandedProperty = "I2M1OutputsExpanded";

    public static readonly string UsedInputsProperty = "UsedInputs";

    public static readonly string UsedOutputsProperty = "UsedOutputs";

    public static readonly string UsedLedsProperty = "UsedLeds";
    public static readonly string UsedTransmissionPathsProperty = "UsedTransmissionPaths";
    public static readonly string AlignmentModeProperty = "AlignmentMode";

    /// <summary>
    /// Option values for AlignmentModeProperty.
    /// </summary>
    public static readonly string AlignmentModeStandardValue = "AlignmentModeStandardOption";
    public static readonly string AlignmentModeFastValue = "AlignmentModeFastOption";

    public static readonly string FanVoltageProperty = "FanVoltage";

    public static readonly string TotalNonIsolatedCableLengthProperty = "TotalNonIsolatedCableLength";

    public static readonly string MaxNonIsolatedCableLengthProperty = "MaxNonIsolatedCableLength";

    public static readonly string FourWireDevice = "FourWireDevice";

    public static readonly string RedundantTaxonomySuffix = "RedundantTaxonomySuffix";
    public static readonly string RedundancyOfPanelControllerTaxonomySuffix = "RedundancyOfPanelControllerTaxonomySuffix";

    public static readonly string FlameProofSounderCommentProperty = "FlameProofSounderComment";

    /// <summary>
    /// Has the same value as AdditionalElementAttribute.
    /// </summary>
    public static readonly string AdditionalElement = "AdditionalElement";
    /// <summary>
    /// Option values for AdditionalElement.
    /// </summary>
    public static readonly string SameLineValue = "SameLineValue";
    public static readonly string SeparateLineValue = "SeparateLineValue";

    public static readonly string AdditionalElementMainNode = "AdditionalElementMainNode";
    public static readonly string AdditionalElementNode = "AdditionalElementNode";

    public static readonly string ElementsPaddingProperty = "ElementsPadding";

    public static readonly string StretchSelectionDown = "StretchSelectionDown";

    public static readonly string DisplayModuleQuantity = "DisplayModuleQuantity";

    public static readonly string DisplayModuleLeds = "DisplayModuleLeds";

    public static readonly string UsedBrigadeLeds = "UsedBrigadeLeds";

    public static readonly string UsedBrigadeOutputs = "UsedBrigadeOutputs";

    public static readonly string EolResistorProperty = "EolResistor";

    /// <summary>
    /// Option values for EolResistorProperty.
    /// </summary>
    public static readonly string EolResistor22 = "EolResistor22";

    public static readonly string EolResistor39 = "EolResistor39";

    public static readonly string AlarmDependencyProperty = "AlarmDependency";

    /// <summary>
    /// Option values for AlarmDependencyProperty.
    /// </summary>
    public static readonly string AlarmDependencyOneDeviceInAlarm = "AlarmDependencyOneDeviceInAlarm";

    public static readonly string AlarmDependencyDualDetectorDependency = "AlarmDependencyDualDetectorDependency";

    /// <summary>
    /// This is the only cable value created without a Diameter, which is what sets the custom
    /// choice apart from the fixed ones below. Each field is a single shared instance, so callers
    /// comparing by reference get a match only against this very object.
    /// </summary>
    public static readonly CrossSectionValue CableDiameterCustomValue = new CrossSectionValue();

    /// <summary>
    /// The M suffix makes the diameter a decimal literal, so 0.6 is stored exactly, with no binary
    /// rounding. The same holds for the other diameters.
    /// </summary>
    public static readonly CrossSectionValue CableDiameter06Value = new() { Diameter = 0.6M };

    public static readonly CrossSectionValue CableDiameter08Value = new() { Diameter = 0.8M };

    public static readonly CrossSectionValue CableDiameter1Value = new() { Diameter = 1M };

    public static readonly CrossSectionValue CableDiameter113Value = new() { Diameter = 1.13M };

    public static readonly CrossSectionValue CableDiameter138Value = new() { Diameter = 1.38M };

    public static readonly CrossSectionValue CableDiameter178Value = new() { Diameter = 1.78M };

    /// <summary>
    /// This is a decimal constant used wherever no cable resistance has been given.
    /// </summary>
    public static readonly decimal DefaultCableResistanceValue = 71.2M;

    #endregion Product properties

    #region Model relations

    public static readonly string PanelToSystem = "PanelToSystem";
    public static readonly string LineModulesToPanel = "ModulesToPanel";
    public static readonly string PanelInterfaceToPanel = "PanelInterfaceToPanel";
    /// <summary>
    /// This is a composite of two relation ids joined by ';', with the value
    /// "ModulesToPanel;PanelInterfaceToPanel". Code that reads it must split on ';', so neither
    /// part may contain that character. It is built during static initialisation in declaration
    /// order. If this line moved above either part, that part would still be null, and
    /// concatenation would produce ";PanelInterfaceToPanel".
    /// </summary>
    public static readonly string PanelChildrenToPanel = LineModulesToPanel + ";" + PanelInterfaceToPanel;
    public static readonly string LicenseKeysToPanel = "LicenseKeysToPanel";

    public static readonly string PersistentPanelElements = "PersistentPanelElements";
    public static readonly string LoopElementsToLoop = "LoopElementsToLoop";
    public static readonly string AdditionalLsnElementsToLoop = "AdditionalLsnElementsToLoop";
    public static readonly string BcmToPanel = "BcmToPanel";
    public static readonly string PanelSystemRequireCoverPlates = "PanelSystemRequireCoverPlates";
    public static readonly string PanelTypesToPanel = "PanelTypesToPanel";
    public static readonly string HousingsToPanel = "HousingsToPanel";
    public static readonly string ShortRailToHousing = "ShortRailToHousings";
    public static readonly string LongRailToHousing = "LongRailToHousings";
    public static readonly string ModulesToRails = "ModulesToRails";
    public static readonly string AddressCardsToPanel = "AddressCardsToPanel";
    public static readonly string AddressCardSlotInterface = "AddressCardSlotInterface";
    public static readonly string Mpc1200toPanel1200 = "Mpc1200toPanel1200";
    public static readonly string Fpa2000ToPanel2000 = "FPA2000ToPanel2000";
    public static readonly string PreconfiguredHousingsToPanel5000Preconfigured = "PreconfiguredHousingsToPanel5000Preconfigured";
    public static readonly string PreconfiguredRequiresMpcDe = "PreconfiguredRequiresMpcDe";
    public static readonly string HousingsToPanelModular = "HousingsToPanelModular";
    public static readonly string RedundantCable = "RedundantCableSelection";
    public static readonly string MPCRequireTree = "MPCRequireTree";
    public static readonly string AvenarModularPanelsRequireTree = "AvenarModularPanelsRequireTree";
    public static readonly string AvenarCompactPanelsRequireTree = "AvenarCompactPanelsRequireTree";
    public static readonly string PanelRedundantKeypadTree = "PanelRedundantKeypadTree";
    public static readonly string AsdLargeAreaRequireModule2 = "AsdLargeAreaRequireModule2";
    public static readonly string ConAsdLargeAreaRequire2Module = "ConAsdLargeAreaRequire2Module";
    public static readonly string PanelRedundancyViaKeypad = "PanelRedundancyViaKeypad";
    public static readonly string HousingsToPanelGroup = "HousingsToPanelGroup";
    public static readonly string HousingToMpcGroup = "HousingToMpcGroup";
    /// <summary>
    /// Has the same value as BatteryPairToHousing. Both names resolve to one relation.
    /// </summary>
    public static readonly string BatteryPairToHousingGroup = "BatteryPairToHousing";
    public static readonly string NotOktoShortRail = "NotOkToShortRail";
    public static readonly string LSN1500toLongRailOnce = "LSN1500toLongRailOnce";
    public static readonly string HousingRequireMPC = "HousingRequireMPC";
    /// <summary>
    /// The stored value begins with a digit and does not repeat the "Interface" prefix of the
    /// member name. Lookups use the value.
    /// </summary>
    public static readonly string Interface4CONHasLines = "4CONHasLines";
    public static readonly string Interface4CONPrimaryLineClients = "4CONPrimaryLineClients";
    public static readonly string NACHasLines = "NACHasLines";
    public static readonly string ControlLineClients = "ControlLineClients";
    public static readonly string ControlLineNZMClients = "ControlLineNZMClients";
    public static readonly string CZMHasLines = "CZMHasLines";
    public static readonly string CZMPrimaryLineClients = "CZMPrimaryLineClients";
    public static readonly string NZMHasLines = "NZMHasLines";
    /// <summary>
    /// Has the same value as Fpe5000UgmHasLinesInterface.
    /// </summary>
    public static readonly string Fpe5000UgmHasLines = "Fpe5000UgmHasLines";
    public static readonly string Fpe5000UgmHasLines_Redundant = "Fpe5000UgmHasLines_Redundant";
    public static readonly string InterfaceWirelessHasLines = "WirelessHasLines";
    public static readonly string InterfaceWirelessLineClients = "WirelessLineClients";
    public static readonly string Interface4ConPrimaryLineRequiresTree = "4CONPrimaryLineRequresTree";
    public static readonly string PanelToBcm = "PanelToBcm";
    public static readonly string BcmToBatteryPair = "BcmToBatteryPair";
    public static readonly string PSHousingRequireTree = "PSHousingRequireTree";
    public static readonly string PSHousing = "PSHousing";
    public static readonly string BatteryPairToHousing = "BatteryPairToHousing";
    public static readonly string BcmRequiresUPS = "BcmRequiresUPS";
    public static readonly string UPSRequiresBrackets = "UPSRequiresBrackets";
    public static readonly string BcmToBatteryCable = "BcmToBatteryCable";
    public static readonly string BcmToUpsCable = "BcmToUpsCable";
    public static readonly string AccessoryRequiresAdditionalElement = "AccessoryRequiresAdditionalElement";
    public static readonly string FirerayAccessoryRequireTree = "FirerayAccessoryRequireTree";
    public static readonly string Fireray5000AccessoryHead = "Fireray5000AccessoryHead";
    public static readonly string Fireray3000Accessory = "Fireray3000Accessory";
    public static readonly string BCMPowerOfPanel = "BCMPowerOfPanel";
    public static readonly string FPPPowerOfPanel = "FPPPowerOfPanel";
    public static readonly string FPP3000PowerOfPanel = "FPP3000PowerOfPanel";
    public static readonly string LimitModulesToPanel_BCM = "LimitModulesToPanel_BCM";
    public static readonly string LimitModulesToPanel_LSN300 = "LimitModulesToPanel_LSN300";
    public static readonly string LimitLsnToPanel1200 = "LimitLsnToPanel1200";
    public static readonly string FlameDetectorWiringSwitch = "FlameDetectorWiringSwitch";
    public static readonly string ATGToBATInterface = "ATGToBAT";
    public static readonly string BATIncludesATG = "BATIncludesATG";
    public static readonly string AuxPowerInterface = "AuxPower";
    public static readonly string AuxPower4ConInterface = "AuxPower4CON";
    public static readonly string FppToPanelInterface = "FppToPanel";
    public static readonly string Fpp3000ToPanelInterface = "Fpp3000ToPanel";
    public static readonly string FppRailConsumerInterface = "FppRailConsumer";
    public static readonly string FppTIModuleToFppInterface = "FppTIModuleToFpp";
    public static readonly string Fpp3000TIModuleToFpp3000Interface = "Fpp3000TIModuleToFpp3000";
    public static readonly string InterfaceModuleDinAccessoryInterface = "InterfaceModuleDinAccessory";
    public static readonly string FppTIModuleToLoopInterface = "FppTIModuleToLoop";
    public static readonly string Fpp3000TIModuleToLoopInterface = "Fpp3000TIModuleToLoop";
    public static readonly string FppToBatteryPairInterface = "FppToBatteryPair";
    public static readonly string Fpp3000ToBatteryPairInterface = "Fpp3000ToBatteryPair";
    public static readonly string FppAuxOutputToFppInterface = "FppAuxOutputToFpp";
    public static readonly string Fpp3000AuxOutputToFpp3000Interface = "Fpp3000AuxOutputToFpp3000";
    public static readonly string BcmAuxOutputToBcmInterface = "BcmAuxOutputToBcm";
    public static readonly string OtherPowerSourceToPanelInterface = "OtherPowerSourceToPanel";
    public static readonly string LimitIfamPeripheralsInterface = "LimitIFAMPeripherals";
    /// <summary>
    /// The stored value begins with "425", which the member name does not show. Lookups use the
    /// value.
    /// </summary>
    public static readonly string AccessoriesRequireTreeInterface = "425AccessoriesRequireTree";
    public static readonly string RemoteServicesToPanelInterface = "RemoteServicesToPanel";
    public static readonly string RemoteServicesCableInfoInterface = "RemoteServicesCableInfo";
    public static readonly string RemoteServicesCanbusInfoInterface = "RemoteServicesCanbusInfo";

    public static readonly string BaseSounderWarningWhCoverInterface = "BaseSounderWarningWhiteCover";
    public static readonly string SignallingBaseWhiteAccessoryInterface = "SignallingBaseWhiteAccessory";
    public static readonly string BaseSounderWarningStrobeInterface = "BaseSounderWarningStrobe";
    public static readonly string SignallingBaseRedAccessoryInterface = "SignallingBaseRedAccessory";

    public static readonly string AddressCardsSelectorPropertyTemplate = "AddressCardsSelectorEditor";
    public static readonly string SelectorDisplayLocalizedValue = "SelectorDisplayLocalizedValue";
    public static readonly string AddressCardsMassPropertyTemplate = "AddressCardsMassEditor";
    public static readonly string ProjectionAddressCards = "ProjectionAddressCards";

    #endregion

    #region Model attributes

    public static readonly string ExtensionPointsAttribute = "ExtensionPoints";
    public static readonly string DetectionPointsAttribute = "DetectionPoints";
    public static readonly string LoopElementsMultiplierAttribute = "LoopElementsMultiplier";
    public static readonly string DetectionPointsSwitchLimitAttribute = "DetectionPointsSwitchLimit";
    public static readonly string MaximumDetectionPointsAttribute = "MaximumDetectionPoints";
    public static readonly string MaximumLsnElementsAttribute = "MaximumLsnElements";
    public static readonly string PowerTransmissionAttribute = "PowerTransmission";
    public static readonly string PowerHandlerAttribute = "PowerHandler";
    public static readonly string MaxStandbyCurrentAttribute = "MaxStandbyCurrent";
    public static readonly string MaxAlarmCurrentAttribute = "MaxAlarmCurrent";
    public static readonly string MaxAuxAlarmCurrentAttribute = "MaxAuxAlarmCurrent";
    public static readonly string MaxCableLengthAttribute = "MaxCableLength";
    public static readonly string ResistanceFetAttribute = "ResistanceFet";
    public static readonly string AuxCurrentMultiplierAttribute = "AuxCurrentMultiplier";
    public static readonly string CurrentMultiplierAttribute = "CurrentMultiplier";
    public static readonly string ProductAlarmCurrentOverrideAttribute = "ProductAlarmCurrentOverride";
    public static readonly string ProductStandbyCurrentOverrideAttribute = "ProductStandbyCurrentOverride";
    public static readonly string ProductAuxAlarmCurrentOverrideAttribute = "ProductAuxAlarmCurrentOverride";
    public static readonly string ProductAuxStandbyCurrentOverrideAttribute = "ProductAuxStandbyCurrentOverride";
    public static readonly string ProductLoadResistanceOverrideAttribute = "LoadResistanceOverride";
    public static readonly string AuxPowerSourceAttribute = "AuxPowerSource";
    public static readonly string OverrideAuxPowerSourceAttribute = "OverrideAuxPowerSource";
    public static readonly string IgnoreThirdPartyAuxPowerSourceAttribute = "IgnoreThirdPartyAuxPowerSource";
    public static readonly string PowerLossTransmissionAttribute = "PowerLossTransmission";
    public static readonly string AuxSpecificPowerLossAttribute = "AuxSpecificPowerLoss";
    public static readonly string AdditionalElementAttribute = "AdditionalElement";
    public static readonly string PortfolioIndicatorAttribute = "PortfolioIndicator";
    public static readonly string AlignmentConsumptionAttribute = "AlignmentConsumption";
    public static readonly string FanConsumptionAttribute = "FanConsumption";
    public static readonly string SounderAlarmCheckAttribute = "SounderAlarmCheck";
    public static readonly string AdditionalPrimaryLineElementAttribute = "AdditionalPrimaryLineElement";
    public static readonly string MinOperVoltAttribute = "MinOperVolt";
    public static readonly string MaxCurrConsNacAttribute = "MaxCurrConsNAC";
    public static readonly string ModulesToChildrenInterfacesAttribute = "ModulesToChildrenInterfaces";
    public static readonly string NetworkNodeAttribute = "NetworkNode";
    public static readonly string NotCompliantToVDE0833Attribute = "NotCompliantToVDE0833";
    public static readonly string PanelsKeypadsGroupAttribute = "PanelsKeypadsGroup";
    public static readonly string BatteryCapacityDefaultValueProviderName = "BatteryCapacityDefaultValueProvider";
    public static readonly string PropertiesForDependentPropertyLimitAttribute = "PropertiesForDependentPropertyLimit";
    public static readonly string IsInrushConsiderToAuxCalcAttribute = "IsInrushConsiderToAuxCalc";
    public static readonly string FaultFeedbackFpp3000AvailableAttribute = "FaultFeedbackFpp3000Available";
    public static readonly string InrushCurrentOverrideAttribute = "InrushCurrentOverride";

    #endregion

    #region Property categories

    public static readonly string FieldbusCategory = "Fieldbus";
    public static readonly string ForConventionalDevicesCategory = "ForConventionalDevices";
    public static readonly string ForConventionalSignalingDevicesCategory = "ForConventionalSignalingDevices";
    public static readonly string InputsAndOutputsCategory = "InputsAndOutputs";
    public static readonly string CommunicationCategory = "Communication";
    public static readonly string PanelInterface = "PanelInterface";
    public static readonly string PointTypeDetectorCategory = "PointTypeDetector";
    public static readonly string ManualCallPointCategory = "ManualCallPoint";
    public static readonly string SignalingDeviceCategory = "SignalingDevice";
    public static readonly string IntefaceModuleCategory = "InterfaceModule";
    public static readonly string InputsAndOutputsModuleCategory = "InputsAndOutputsModule";
    public static readonly string SpecialAutomaticFireDetectorCategory = "SpecialAutomaticFireDetector";
    public static readonly string FireBrigadeEquipmentCategory = "FireBrigadeEquipment";
    public static readonly string FireProtectionEquipmentCategory = "FireProtectionEquipment";
    public static readonly string ConventionalVisualIndicationCategory = "VisualIndication";
    public static readonly string ConventionalVisualAlarmingEN54Category = "VisualAlarmingEn5423";
    public static readonly string ConventionalAcousticSignalingCategory = "AcousticSignaling";
    public static readonly string ConventionalVisualAcousticAlarmingCategory = "VisualAcousticAlarming";
    public static readonly string ConventionalVisualAcousticAlarmingEN54Category = "VisualAcousticAlarmingEn5423";
    public static readonly string HazardousAreaDeviceCategory = "HazardousAreaDevice";

    public static readonly string DetectionPointsSummaryFormat = "DetectionPointsSummaryFormat";

    public static readonly string DetectorsCallPointsEn54SummaryFormat = "DetectorsCallPointsEn54SummaryFormat";

    public static readonly string MaxSummaryHeader = "MaxSummaryHeader";

    public static readonly string ModulesSummaryFormat = "ModulesSummaryFormat";

    public static readonly string ElementsSummaryFormat = "ElementsSummaryFormat";

    public static readonly string PowerConsumptionSummaryFormat = "PowerConsumptionSummaryFormat";

    public static readonly string CrossSectionSummaryFormat = "CrossSectionSummaryFormat";

    public static readonly string LengthSummaryFormat = "LengthSummaryFormat";

    public static readonly string LengthRecommendedSummaryFormat = "LengthRecommendedSummaryFormat";

    public static readonly string LengthPotentialSummaryFormat = "LengthPotentialSummaryFormat";

    public static readonly string NetworkingMainNodeAttribute = "NetworkingMainNode";
    public static readonly string NetworkingConverterAttribute = "NetworkingConverter";
    public static readonly string CanInputsAttribute = "CANInputs";
    public static readonly string Rj45InputsAttribute = "RJ45Inputs";
    public static readonly string CanOutputsAttribute = "CANOutputs";
    public static readonly string Rj45OutputsAttribute = "RJ45Outputs";
    public static readonly string FocOutputsAttribute = "FOCOutputs";
    public static readonly string FocModeAttribute = "FOCMode";
    public static readonly string LicenseKeyMappingAttribute = "LicenseKeyMapping";

    public static readonly string DistanceNodeProperty = "DistanceNode";
    public static readonly string DistanceExtensionProperty = "DistanceExtension";
    public static readonly string NetworkModeProperty = "NetworkMode";
    public static readonly string NetworkModeCommentProperty = "NetworkModeComment";
    public static readonly string NetworkTechnologyProperty = "NetworkTechnology";
    public static readonly string NetworkExtensionTechnologyProperty = "NetworkExtensionTechnology";

    /// <summary>
    /// This is the shared option for letting the tool choose. The same string is used for several
    /// networking selections.
    /// </summary>
    public static readonly string NetworkAutomaticValue = "Automatic";
    public static readonly string NetworkTechnologyEthFocValue = "EthFoc";
    public static readonly string NetworkTechnologyEthCopperValue = "EthCopper";
    public static readonly string NetworkTechnologyCanValue = "Can";
    /// <summary>
    /// Fibre mode options for the networking settings.
    /// </summary>
    public static readonly string NetworkSingleModeValue = "SingleMode";
    public static readonly string NetworkMultiModeValue = "MultiMode";

    public static readonly string PanelNetworkingElementsInterface = "PanelNetworkingElements";
    public static readonly string VoiceAlarmExtensionsInterface = "VoiceAlarmExtensions";
    public static readonly string VaNetworkableExtensionsInterface = "VoiceAlarmNetworkableExtensions";
    /// <summary>
    /// The value contains a space. It must be matched exactly, and it cannot be split on
    /// whitespace.
    /// </summary>
    public static readonly string NetworkingExtensionScopedInterfaceValue = "Networking Extension";
    public static readonly string CanNetworkingProperty = "CanNetworking";
    public static readonly string EthCopperNetworkingProperty = "EthCopperNetworking";
    public static readonly string EthFocNetworkingProperty = "EthFocNetworking";

    public static readonly string LimitExtensionsHierarchyToPanelInterface = "LimitExtensionsHierarchyToPanel";
    public static readonly string LimitExtensionsBmsToPanelInterface = "LimitExtensionsBmsToPanel";
    public static readonly string MaxNetworkingNodesCountProperty = "MaxNetworkingNodesCount";
    public static readonly string NetworkingNodesCountProperty = "NetworkingNodesCount";
    public static readonly string LimitExtensionsBacnetToPanelInterfaceId = "LimitExtensionsBacnetToPanel";
    public static readonly string LimitExtensionsFsiToPanelInterfaceId = "LimitExtensionsFsiToPanel";
    public static readonly string KesElementsInterface = "KESElements";
    public static readonly string KmcElementsInterface = "KMCElements";
    public static readonly string NetworkingHousingInterface = "NetworkingHousing";
    public static readonly string UsfRequireTreeInterface = "USFRequireTree";
    public static readonly string KesHousingWallInterface = "KESHousingWall";
    public static readonly string KesHousingFrameInterface = "KESHousingFrame";
    public static readonly string KesHousingInterface = "KESHousing";
    public static readonly string KmcHousingInterface = "KMCHousing";
    public static readonly string FrameUniversalMountingInterface = "FrameUniversalMounting";
    public static readonly string FrameUniversalMountingRackInterface = "FrameUniversalMountingRack";
    public static readonly string FrameUniversalMountingStandardOrDinInterface = "FrameUniversalMountingStandardOrDin";
    public static readonly string SmallMountingRequireTreeInterface = "SmallMountingRequireTree";
    public static readonly string NetworkingCapacityAttribute = "NetworkingCapacity";
    public static readonly string DrawingViewTemplateNameTreeview = "TreeView";
    public static readonly string DrawingViewTemplateNameNetworkingView = "NetworkingView";
    public static readonly string DrawingNetworkingLegendTemplateAttribute = "DrawingNetworkingLegendViewTemplate";

    /// <summary>
    /// BrushConverter parses the hex string, and the cast is needed because ConvertFrom returns
    /// object. Each brush is one shared instance, so any change made to it shows up everywhere the
    /// brush is used.
    /// </summary>
    public static readonly SolidColorBrush NetworkingCanColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#78BE20");
    /// <summary>
    /// Parsed the same way as NetworkingCanColor and shared in the same way.
    /// </summary>
    public static readonly SolidColorBrush NetworkingEthCopperColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#005691");
    /// <summary>
    /// Parsed the same way as NetworkingCanColor and shared in the same way.
    /// </summary>
    public static readonly SolidColorBrush NetworkingEthFocColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#B90276");

    /// <summary>
    /// Both norm names contain a space and must be compared as full strings.
    /// </summary>
    public static readonly string Vde0833NormName = "VDE 0833";
    public static readonly string En542NormName = "EN 54-2";

    public static readonly string Vde0833DeviceAttribute = "Vde0833Device";
    public static readonly string DedicatedTransmissionPathAttribute = "DedicatedTransmissionPath";

    public static readonly string ExtinguishingAreasDeviceAttribute = "ExtinguishingAreasDevice";
    public static readonly string MaxDevicesExtinguishingAreasAttribute = "MaxDevicesExtinguishingAreas";
    public static readonly string LimitDevicesExtinguishingAreasAttribute = "LimitDevicesExtinguishingAreas";
    public static readonly string IgnoreDedicationOnTransmissionPathAttribute = "IgnoreDedicationOnTransmissionPath";
    public static readonly string IgnoreDedicationByStandbyTimeAttribute = "IgnoreDedicationByStandbyTime";
    public static readonly string EnoManuallyRemoved = "EnoManuallyRemoved";
    public static readonly string RmlManuallyRemoved = "RmlManuallyRemoved";
    public static readonly string LargeSupervisionAreaProperty = "LargeSupervisionArea";
    public static readonly string ExtinguishingSystemProperty = "ExtinguishingSystem";
    public static readonly string AdjoinedInstallationProperty = "AdjoinedInstallation";
    public static readonly string TransmissionUnitProperty = "TransmissionUnit";
    public static readonly string Fpe5000UgmHasLinesInterface = "Fpe5000UgmHasLines";
    public static readonly string TwentymALineClients = "20mALineClients";
    public static readonly string TwentymALineClients_Redundant = "20mALineClients_Redundant";
    public static readonly string TwentymALineRequiresTree_Redundant = "20mALineRequiresTree_Redundant";
    public static readonly string IfamPeripherals = "IfamPeripherals";
    public static readonly string IfamPeripherals_Redundant = "IfamPeripherals_Redundant";
    public static readonly string FireBrigadeEspaAccessoryInterface = "FireBrigadeEspaAccessory";
    public static readonly string ExtinguishingRedundancyInterface = "ExtinguishingRedundancy";
    public static readonly string ExtinguishingLimitInterface = "ExtinguishingLimit";
    public static readonly string RedundantTransmissionPath3maInterface = "RedundantTransmissionPath3ma";
    public static readonly string KeyDepositsToEno = "KeyDepositsToEno";
    public static readonly string HVRelayOutputPMHasLinesInterface = "HVRelayOutputPMHasLines";
    public static readonly string HVRelayInputIMHasLinesInterface = "HVRelayInputIMHasLines";
    public static readonly string HVRelayOutputIMHasLinesInterface = "HVRelayOutputIMHasLines";
    public static readonly string HVRelayOutputLineClientsInterface = "HVRelayOutputLineClients";
    public static readonly string HVRelayInputLineClientsForRHVInterface = "HVRelayInputLineClientsForRHV";
    public static readonly string HVRelayOutputLineClientsForRHVInterface = "HVRelayOutputLineClientsForRHV";
    public static readonly string HVRelayOutputLineRequiresTreeInterface = "HVRelayOutputLineRequiresTree";
    public static readonly string HVRelayInOutLineRequiresTreeInterface = "HVRelayInputOutputLineRequiresTree";
    public static readonly string I8R1LineClientsInterface = "I8R1LineClients";
    public static readonly string I8R1HasLinesInterface = "I8R1HasLines";
    public static readonly string LimitLinearHeatDetectorToI8R1Interface = "LimitLinearHeatDetectorToI8R1";
    public static readonly string FireBrigadeKeypadRedundancyInterface = "FireBrigadeKeypadRedundancy";

    public static readonly string SwitchToClassicLoopInterface = "SwitchToClassicLoop";
    public static readonly string SwitchToClassicLoopProperty = "SwitchToClassicLoopProperty";
    public static readonly string ClassicLoopLimitationsAttribute = "ClassicLoopLimitations";
    public static readonly string EolModulesPerLoopLimitInterface = "EolModulesPerLoopLimit";
    public static readonly string HeatingElementLimitInterface = "HeatingElementLimit";

    public static readonly string ChangeElementLimitToLoopProperty = "ChangeElementLimitToLoopProperty";
    public static readonly string ChangeElementLimitToLoopInterfaceId = "ElementLimitLoop";
    public static readonly string ProductLoopLimitationsAttribute = "ProductLoopLimitations";
    public static readonly string Flm4ConMCPLimitInterface = "Flm4ConMCPLimit";
    public static readonly string Flm4ConPTDLimitInterface = "Flm4ConPTDLimit";
    public static readonly string Flm4ConSpecialDetectorsLimitInterface = "Flm4ConSpecialDetectorsLimit";
    public static readonly string TTYRedundantPerPanelModuleLimitInterface = "TTYRedundantPerPanelModuleLimit";
    public static readonly string FlameDetectorIntrinsicallyLimitInterface = "FlameDetectorIntrinsicallyLimit";
    public static readonly string I2M1InputHasLinesInterface = "I2M1InputHasLines";
    public static readonly string I2M1InputLineClientsInterface = "I2M1InputLineClients";
    public static readonly string I2M1OutputHasLinesInterface = "I2M1OutputHasLines";
    public static readonly string I2M1OutputLineClientsInterface = "I2M1OutputLineClients";
    public static readonly string I2M1LineRequiresTreeInterface = "I2M1LineRequiresTree";
    public static readonly string I2M1DamperInputToDamperInterface = "DamperInputToDamper";
    public static readonly string FireEquipPerI2m1LimitInterface = "FireProtectionEquipPerI2m1Limit";
    public static readonly string NotAllowedAuxMixAttribute = "NotAllowedAuxMix";
    public static readonly string NeedsRedundancyLSN = "NeedsRedundancyLSN";
    public static readonly string RemoteIndicatorsInterface = "RemoteIndicators";
    public static readonly string RIDependentRelayInterface = "RIDependentRelay";
    public static readonly string RelayRemoteIndicatorAuxCommentProperty = "RelayRemoteIndicatorAuxComment";
    public static readonly string SourceDependentAuxCurrentAttribute = "SourceDependentAuxCurrent";
    /// <summary>
    /// Keys for firmware version selection. Legacy and latest are separate keys, so code handling
    /// one must not assume the other.
    /// </summary>
    public static readonly string FirmwareVersionFpa = "FirmwareVersionFpa";
    public static readonly string FirmwareVersionAvenar = "FirmwareVersionAvenar";
    public static readonly string FirmwareVersionFpaLegacy = "FirmwareVersionLegacy";
    public static readonly string FirmwareVersionFpaLatest = "FirmwareVersionFpaLatest";
    public static readonly string FirmwareVersionAvenarCompatibleVersion = "FirmwareVersionAvenarCompatibleVersion";
    public static readonly string FirmwareVersionAvenarLatestVersion = "FirmwareVersionAvenarLatestVersion";
    public static readonly string FirmwareVersionMaintenanceTextProperty = "FirmwareVersionMaintenanceText";
    public static readonly string DistributionGroupAttribute = "DistributionGroup";
    public static readonly string DistributionTemplateOrderAttribute = "DistributionTemplateOrder";
    public static readonly string DistributionProductTypeAttribute = "DistributionProductType";
    public static readonly string DistributionPropertyDefaultValueAttribute = "DistributionPropertyDefaultValue";
    #endregion

    public static readonly string AvenarModularFirePanel = AvenarModularFirePanelValue;
    public static readonly string OpcExtensionsInterface = Common.Model.PropertyDefinitions.OpcExtensionsInterface;
    public static readonly string VaExtensionsInterface = Common.Model.PropertyDefinitions.VaExtensionsInterface;
    public static readonly string SapArticleNumber = Common.Model.PropertyDefinitions.SAPNumber;
}
