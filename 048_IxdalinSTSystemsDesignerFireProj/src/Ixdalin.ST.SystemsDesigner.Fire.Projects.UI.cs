/*
 * Two calculators, one for the FPP3000 pack and one for the FPP5000, build per-zone power
 * representations that hold the current and battery-capacity limits their aux outputs may draw
 * against. Each constructor resolves model interface ids by name and subscribes the instance to
 * battery, time, country, installation and buffer property changes and to line-module connections.
 * Those notifications, and every IPowerHandler request, go into the inherited FppCalculator
 * pipeline with the instance passed along. The protected overrides supply the type-specific parts:
 * InitializeInterfaceInfo caches products, NewRepresentation derives the limits for a zone, and
 * CreateTI adds a TI module node to a loop. FConPowerInfo is a separate data holder used by
 * neither calculator here.
 */
#pragma warning disable 1591

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Application;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.PIM;
    using Ixdalin.ST.SystemsDesigner.Common.UI;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    #pragma warning restore 1591

    using System.ComponentModel.DataAnnotations;
    
    
    /// <summary>
    /// Groups a line count, an end-of-line string, an alarm dependency, a resistance flag and a
    /// current value. The constructor copies each argument into its matching settable property
    /// without checks, so a null eol or current is stored as given.
    /// </summary>
    internal class FConPowerInfo
    {
        
        public FConPowerInfo(int lines, string eol, AlarmDependencyEnum alarm, bool resistanceGreater, PowerSchemeCurrent current)
        {
            this.Lines = lines;
            this.Eol = eol;
            this.Alarm = alarm;
            this.ResistanceGreater = resistanceGreater;
            this.Current = current;
        }
        
        public int Lines { get; set; }
        
        public string Eol { get; set; }
        
        public AlarmDependencyEnum Alarm { get; set; }
        
        public bool ResistanceGreater { get; set; }
        
        public PowerSchemeCurrent Current { get; set; }
    }
    
    /// <summary>
    /// Calculator for the FPP3000 pack. It sets limits on seven aux outputs and derives self
    /// consumption from two constant currents rather than from product data. It skips the TI module
    /// when a loop already carries a consumer with the fault-feedback attribute.
    /// </summary>
    internal class Fpp3000Calculator : FppCalculator, Ixdalin.ST.SystemsDesigner.Common.Model.IPipelineCalculator, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangePropertyObserver, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeConnectionObserver, IAuxPowerHandler, IPowerHandler
    {
        /// <summary>
        /// Attribute id resolved once in the constructor. IsFaultFeedbackAvailable looks it up in
        /// the product attributes of each assigned consumer.
        /// </summary>
        private readonly int _faultFeedbackFpp3000Available;
        
        /// <summary>
        /// The alarm-time and standby-time self currents share the value 48.2, so in
        /// NewRepresentation the self consumption equals 48.2 times the sum of both times. Changing
        /// one constant alone makes the two periods weigh differently.
        /// </summary>
        private const decimal FppSelfAlarmCurr = 48.2m;
        
        private const decimal FppSelfStandbyCurr = 48.2m;
        
        public Fpp3000Calculator(Ixdalin.ST.SystemsDesigner.Common.Model.IRuntime runtime, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeHelper runtimeHelper, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeController runtimeChange, Ixdalin.ST.SystemsDesigner.Common.Model.IModelHelper modelHelper, Ixdalin.ST.SystemsDesigner.Common.Model.IModelErrorRegister modelErrorRegister, Ixdalin.ST.SystemsDesigner.Common.Model.ILocalizedRules localizedRules, Ixdalin.ST.SystemsDesigner.Common.Model.IProductNameHander productNameHander, PowerSchemeCalculator powerSchemeCalculator, PowerSchemeDataService powerSchemeDataService, DedicationHelper dedicationHelper, PeakCurrentHandler peakCurrentHandler) : 
                base(runtime, modelHelper, runtimeHelper, modelErrorRegister, localizedRules, productNameHander, dedicationHelper, powerSchemeCalculator, powerSchemeDataService, peakCurrentHandler)
        {
            // Interface ids are looked up by definition name once, using the 3000 variant of each
            // name. This is what separates this calculator's model wiring from the FPP5000
            // calculator's.
            this.FppPowerOfPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FPP3000PowerOfPanel);
            this.FppToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.Fpp3000ToPanelInterface);
            this.FppToBatteryPairId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.Fpp3000ToBatteryPairInterface);
            this.FppAuxOutputToFppId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.Fpp3000AuxOutputToFpp3000Interface);
            this.FppTIModuleToFppId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.Fpp3000TIModuleToFpp3000Interface);
            this._faultFeedbackFpp3000Available = this._modelHelper.GetAttributeId(FireModelDefinitions.FaultFeedbackFpp3000AvailableAttribute);
            // Each subscription passes this instance as the observer, so these property names
            // reach PropertyChanged and the line-module connection reaches ConnectionChanged.
            // "ProjectCountry" is a literal name, not a definition constant.
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LargeBatteryCapacityProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AlarmTimeProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.StandbyTimeProperty, this);
            runtimeChange.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AdjoinedInstallationProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.BatteryBufferProperty, this);
            runtimeChange.SubscribeConnectionChanged(modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel), this);
        }
        
        protected override string CalculatorName
        {
            get
            {
                // Differs from the FPP5000 calculator, which reports "FppCalculator".
                return "Fpp3000Calculator";
            }
        }
        
        protected override string AuxPowerName
        {
            get
            {
                // AuxPowerName and PowerSourceName return the same definition constant, so both
                // identify one source.
                return this.PowerSourceName;
            }
        }
        
        protected override string AuxPowerText
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerFPP3000;
            }
        }
        
        protected override string AuxPowerProviderName
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerFPP3000ProviderName;
            }
        }
        
        protected override string AuxPowerOutputProviderName
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerOutputForFPP3000ProviderName;
            }
        }
        
        public string PowerSourceName
        {
            get
            {
                return FireModelDefinitions.AuxPowerFPP3000;
            }
        }
        
        /// <summary>
        /// No value list is offered. Callers get null, not an empty array.
        /// </summary>
        public string[] GetPossibleValues(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return null;
        }
        
        /// <summary>
        /// No default is offered either; the result is null regardless of node or source info.
        /// </summary>
        public string GetDefaultValue(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, PowerSourceInfo sourceInfo)
        {
            return null;
        }
        
        /// <summary>
        /// All three IPowerHandler entry points ignore every argument but the first and rerun the
        /// full pipeline with this calculator. A zone change therefore recalculates from the aux
        /// supply node, not from the changed node.
        /// </summary>
        public PowerSchemeCurrentData ZoneChanged(Ixdalin.ST.SystemsDesigner.Common.Model.Node auxSupply, Ixdalin.ST.SystemsDesigner.Common.Model.InterfaceInfo interfaceInfo, Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return this.AddPipeline(auxSupply, this);
        }
        
        public PowerSchemeCurrentData Add(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, Ixdalin.ST.SystemsDesigner.Common.Model.InterfaceInfo interfaceInfo, Ixdalin.ST.SystemsDesigner.Common.Model.Node upNode, PowerSchemeCurrent data)
        {
            return this.AddPipeline(node, this);
        }
        
        public PowerSchemeCurrentData Calculate(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return this.AddPipeline(node, this);
        }
        
        public void PropertyChanged(Ixdalin.ST.SystemsDesigner.Common.Model.RuntimeChangeProperty change, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            // A null change throws immediately. Otherwise the inherited overload receives this
            // instance as the calculator to apply.
            ArgumentChecker.ThrowIfNullFast(change);
            this.PropertyChanged(change, this, context);
        }
        
        public void ConnectionChanged(Ixdalin.ST.SystemsDesigner.Common.Model.RuntimeChangeConnection change, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            this.ConnectionChanged(change, this, context);
        }
        
        /// <summary>
        /// This context-aware recalculation goes through RecalculateInternal, unlike the
        /// single-argument Calculate, which uses AddPipeline.
        /// </summary>
        public void Calculate(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            this.RecalculateInternal(node, context);
        }
        
        protected override void InitializeInterfaceInfo(Ixdalin.ST.SystemsDesigner.Common.Model.Node hub, Ixdalin.ST.SystemsDesigner.Common.Model.Node panel)
        {
            // Products are cached only while FppProduct is unset, so the lookups run on the first
            // call per instance. Each First throws InvalidOperationException if the panel, FPP or
            // TI interface lists no product. LoopProductIds keeps the ids of all loop products the
            // TI module accepts.
            if ((this.FppProduct == null))
            {
                this.FppProduct = Enumerable.First(panel.ProductInfo.Interfaces[this.FppToPanelId].Products);
                this.FppBatteryPair = Enumerable.First(this.FppProduct.Interfaces[this.FppToBatteryPairId].Products);
                this.TiProduct = Enumerable.First(this.FppProduct.Interfaces[this.FppTIModuleToFppId].Products);
                this.LoopProductIds = Enumerable.ToArray(Enumerable.Select(this.TiProduct.Interfaces[this.FppTIModuleToLoopId].Products, s => s.Id));
            }
        }
        
        protected override void CreateTI(Ixdalin.ST.SystemsDesigner.Common.Model.Node fpp, IFppRepresentation loop, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext ctx)
        {
            // When any aux consumer on the loop has fault feedback, no TI node is made. Otherwise
            // a new TI node is attached to the fpp node, flagged as calculated, and connected to
            // the representation's loop node with a final argument of 1; the FPP5000 variant
            // passes 0.
            if ((!this.IsFaultFeedbackAvailable(loop)))
            {
                Ixdalin.ST.SystemsDesigner.Common.Model.Node node = this._runtimeHelper.CreateNewAndConnect(this.TiProduct, 1, this.FppProduct.Interfaces[this.FppTIModuleToFppId], fpp, ctx);
                node.CalculatedNode = true;
                this._runtimeHelper.Connect(node, this.TiProduct.Interfaces[this.FppTIModuleToLoopId], loop.Loop, ctx, 1);
            }
        }
        
        private bool IsFaultFeedbackAvailable(IFppRepresentation loop)
        {
            // Flattens the Assigned entries of every aux output and returns true on the first
            // whose node product carries the fault-feedback attribute. With no assignments the
            // result is false, so CreateTI adds a TI module.
            return Enumerable.Any(Enumerable.SelectMany(loop.Auxs, item => item.Assigned), x => x.Node.ProductInfo.Attributes.ContainsInt(this._faultFeedbackFpp3000Available));
        }
        
        protected override IFppRepresentation NewRepresentation(decimal batteryCapacity, decimal alarmTime, decimal standbyTime, string zone)
        {
            // Example: batteryCapacity 36000, alarmTime 0.5 and standbyTime 72 give a charging
            // current of 2000 and a self consumption of 0.5*48.2 + 72*48.2 = 3494.5.
            // CreateRepresentation then sets OverallLimit to 3000 and CapacityLimit to 32505.5.
            // Nothing clamps either value, so a large consumption yields a negative capacity
            // limit.
            decimal singleBatteryChargingCurrent = (batteryCapacity / 18);
            decimal fppSelfConsumption = ((alarmTime * Fpp3000Calculator.FppSelfAlarmCurr) 
                        + (standbyTime * Fpp3000Calculator.FppSelfStandbyCurr));
            return CreateRepresentation(zone, singleBatteryChargingCurrent, batteryCapacity, fppSelfConsumption);
        }
        
        protected override AuxCalculationInfo GetPeakProperties()
        {
            // Peak properties come from the FPP3000-specific static on PeakCurrentHandler.
            return PeakCurrentHandler.GetFpp3000AuxPeakProperties();
        }
        
        /// <summary>
        /// OverallLimit is 5000 minus the single-battery charging current. Auxs is indexed 0 to 6
        /// without bounds checks, so the base representation must provide at least seven aux
        /// entries. Output 0 gets 5000 and the other six get 500 each.
        /// </summary>
        private static Fpp3000Representation CreateRepresentation(string zone, decimal singleBatteryChargingCurrent, decimal batteryCapacity, decimal fppSelfConsumption)
        {
            Fpp3000Representation candidate = new Fpp3000Representation();
            candidate.Zone = zone;
            candidate.OverallLimit = (5000 - singleBatteryChargingCurrent);
            candidate.CapacityLimit = (batteryCapacity - fppSelfConsumption);
            candidate.Auxs[0].Limit = 5000;
            candidate.Auxs[1].Limit = 500;
            candidate.Auxs[2].Limit = 500;
            candidate.Auxs[3].Limit = 500;
            candidate.Auxs[4].Limit = 500;
            candidate.Auxs[5].Limit = 500;
            candidate.Auxs[6].Limit = 500;
            return candidate;
        }
    }
    
    /// <summary>
    /// Adds the zone and loop node that IFppRepresentation needs to the FPP3000 aux source base.
    /// Both are plain settable properties.
    /// </summary>
    internal class Fpp3000Representation : AuxSourceFPP3000Representation, IAuxSourceRepresentation, IFppRepresentation
    {
        
        public string Zone { get; set; }
        
        public Ixdalin.ST.SystemsDesigner.Common.Model.Node Loop { get; set; }
    }
    
    /// <summary>
    /// Calculator for the FPP5000 pack. Unlike the FPP3000 one, it derives self consumption from
    /// rail currents read from product data, always creates a TI module, and limits only two aux
    /// outputs.
    /// </summary>
    internal class Fpp5000Calculator : FppCalculator, Ixdalin.ST.SystemsDesigner.Common.Model.IPipelineCalculator, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangePropertyObserver, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeConnectionObserver, IAuxPowerHandler, IPowerHandler
    {
        /// <summary>
        /// Hub interface whose products are summed into _fppRailCurrent.
        /// </summary>
        private readonly int _fppRailConsumerId;
        
        /// <summary>
        /// Sum of the primary-line currents of all hub rail consumers. InitializeInterfaceInfo
        /// fills it once, and NewRepresentation reads it for both the overall and the capacity
        /// limit.
        /// </summary>
        private PowerSchemeCurrent _fppRailCurrent;
        
        public Fpp5000Calculator(Ixdalin.ST.SystemsDesigner.Common.Model.IRuntime runtime, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeHelper runtimeHelper, Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeController runtimeChange, Ixdalin.ST.SystemsDesigner.Common.Model.IModelHelper modelHelper, Ixdalin.ST.SystemsDesigner.Common.Model.IModelErrorRegister modelErrorRegister, Ixdalin.ST.SystemsDesigner.Common.Model.ILocalizedRules localizedRules, Ixdalin.ST.SystemsDesigner.Common.Model.IProductNameHander productNameHander, PowerSchemeCalculator powerSchemeCalculator, PowerSchemeDataService powerSchemeDataService, DedicationHelper dedicationHelper, PeakCurrentHandler peakCurrentHandler) : 
                base(runtime, modelHelper, runtimeHelper, modelErrorRegister, localizedRules, productNameHander, dedicationHelper, powerSchemeCalculator, powerSchemeDataService, peakCurrentHandler)
        {
            this.FppPowerOfPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FPPPowerOfPanel);
            this.FppToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppToPanelInterface);
            this.FppTIModuleToFppId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppTIModuleToFppInterface);
            this.FppToBatteryPairId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppToBatteryPairInterface);
            this.FppAuxOutputToFppId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppAuxOutputToFppInterface);
            // This id belongs only to the FPP5000 calculator and serves only to find the rail
            // consumers on the hub.
            this._fppRailConsumerId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FppRailConsumerInterface);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.LargeBatteryCapacityProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AlarmTimeProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.StandbyTimeProperty, this);
            runtimeChange.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.AdjoinedInstallationProperty, this);
            runtimeChange.SubscribePropertyChanged(FireModelDefinitions.BatteryBufferProperty, this);
            runtimeChange.SubscribeConnectionChanged(modelHelper.GetInterfaceIdByName(FireModelDefinitions.LineModulesToPanel), this);
        }
        
        public string PowerSourceName
        {
            get
            {
                return FireModelDefinitions.AuxPowerFPP;
            }
        }
        
        protected override string CalculatorName
        {
            get
            {
                // Differs from the class name; the FPP3000 calculator uses "Fpp3000Calculator".
                return "FppCalculator";
            }
        }
        
        protected override string AuxPowerName
        {
            get
            {
                return this.PowerSourceName;
            }
        }
        
        protected override string AuxPowerText
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerFPP;
            }
        }
        
        protected override string AuxPowerProviderName
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerFPPProviderName;
            }
        }
        
        protected override string AuxPowerOutputProviderName
        {
            get
            {
                return Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources.AuxPowerOutputProviderName;
            }
        }
        
        public string[] GetPossibleValues(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return null;
        }
        
        public string GetDefaultValue(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, PowerSourceInfo sourceInfo)
        {
            return null;
        }
        
        /// <summary>
        /// As in the FPP3000 calculator, the extra arguments are ignored and the pipeline reruns
        /// for the first node given.
        /// </summary>
        public PowerSchemeCurrentData ZoneChanged(Ixdalin.ST.SystemsDesigner.Common.Model.Node auxSupply, Ixdalin.ST.SystemsDesigner.Common.Model.InterfaceInfo interfaceInfo, Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return this.AddPipeline(auxSupply, this);
        }
        
        public PowerSchemeCurrentData Add(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, Ixdalin.ST.SystemsDesigner.Common.Model.InterfaceInfo interfaceInfo, Ixdalin.ST.SystemsDesigner.Common.Model.Node upNode, PowerSchemeCurrent data)
        {
            return this.AddPipeline(node, this);
        }
        
        public PowerSchemeCurrentData Calculate(Ixdalin.ST.SystemsDesigner.Common.Model.Node node)
        {
            return this.AddPipeline(node, this);
        }
        
        public void PropertyChanged(Ixdalin.ST.SystemsDesigner.Common.Model.RuntimeChangeProperty change, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            this.PropertyChanged(change, this, context);
        }
        
        public void ConnectionChanged(Ixdalin.ST.SystemsDesigner.Common.Model.RuntimeChangeConnection change, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            this.ConnectionChanged(change, this, context);
        }
        
        public void Calculate(Ixdalin.ST.SystemsDesigner.Common.Model.Node node, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext context)
        {
            this.RecalculateInternal(node, context);
        }
        
        protected override IFppRepresentation NewRepresentation(decimal batteryCapacity, decimal alarmTime, decimal standbyTime, string zone)
        {
            // Example: capacity 36000 gives a charging current of 2000. Take hub rail alarm 300
            // and standby 100, TI rail alarm 50 and standby 20, alarmTime 0.5 and standbyTime 72.
            // The required capacity is 0.5*350 + 72*120 = 8815, so OverallLimit = 6000 - (300 +
            // 2000) = 3700 and CapacityLimit = 36000 - 8815 = 27185.
            decimal singleBatteryChargingCurrent = (batteryCapacity / 18);
            // Reads TiProduct and _fppRailCurrent, so InitializeInterfaceInfo must have set both
            // before this runs.
            PowerSchemeCurrent railCurrentOfTi = this.GetRailCurrentOfTi();
            decimal railRequiredCapacity = ((alarmTime * (this._fppRailCurrent.Alarm + railCurrentOfTi.Alarm)) 
                        + (standbyTime * (this._fppRailCurrent.Standby + railCurrentOfTi.Standby)));
            return CreateRepresentation(zone, singleBatteryChargingCurrent, this._fppRailCurrent.Alarm, batteryCapacity, railRequiredCapacity);
        }
        
        protected override void InitializeInterfaceInfo(Ixdalin.ST.SystemsDesigner.Common.Model.Node hub, Ixdalin.ST.SystemsDesigner.Common.Model.Node panel)
        {
            if ((this.FppProduct == null))
            {
                // The rail current is summed from Zero over every product on the hub's rail
                // consumer interface, using each product's PrimaryLine current; an empty list
                // leaves it at Zero. Like the product lookups below, this happens only while
                // FppProduct is still null.
                IList<Ixdalin.ST.SystemsDesigner.Common.Model.ProductInfo> products = hub.ProductInfo.Interfaces[this._fppRailConsumerId].Products;
                this._fppRailCurrent = PowerSchemeCurrent.Zero;
                LinqExtensions.ForEach(products, s => {
                    this._fppRailCurrent = (this._fppRailCurrent + this._powerSchemeDataService.GetProductInfo(s).CurrentData.PrimaryLine);
                });
                this.FppProduct = Enumerable.First(panel.ProductInfo.Interfaces[this.FppToPanelId].Products);
                this.FppBatteryPair = Enumerable.First(this.FppProduct.Interfaces[this.FppToBatteryPairId].Products);
                this.TiProduct = Enumerable.First(this.FppProduct.Interfaces[this.FppTIModuleToFppId].Products);
                this.LoopProductIds = Enumerable.ToArray(Enumerable.Select(this.TiProduct.Interfaces[this.FppTIModuleToLoopId].Products, s => s.Id));
            }
        }
        
        protected override void CreateTI(Ixdalin.ST.SystemsDesigner.Common.Model.Node fpp, IFppRepresentation loop, Ixdalin.ST.SystemsDesigner.Common.Model.SearchContext ctx)
        {
            // Always creates the TI node, with no fault-feedback check, and connects it to the
            // loop with a final argument of 0.
            Ixdalin.ST.SystemsDesigner.Common.Model.Node node = this._runtimeHelper.CreateNewAndConnect(this.TiProduct, 1, this.FppProduct.Interfaces[this.FppTIModuleToFppId], fpp, ctx);
            node.CalculatedNode = true;
            this._runtimeHelper.Connect(node, this.TiProduct.Interfaces[this.FppTIModuleToLoopId], loop.Loop, ctx, 0);
        }
        
        protected override AuxCalculationInfo GetPeakProperties()
        {
            return PeakCurrentHandler.GetFppAuxPeakProperties();
        }
        
        private PowerSchemeCurrent GetRailCurrentOfTi()
        {
            // Uses the TI product's Rail current data, whereas the hub consumers contribute their
            // PrimaryLine current.
            return this._powerSchemeDataService.GetProductInfo(this.TiProduct).CurrentData.Rail;
        }
        
        private static Fpp5000Representation CreateRepresentation(string zone, decimal singleBatteryChargingCurrent, decimal railAlarm, decimal batteryCapacity, decimal railRequiredCapacity)
        {
            Fpp5000Representation candidate = new Fpp5000Representation();
            candidate.Zone = zone;
            // Only the rail alarm current, not the standby current, is subtracted from 6000
            // together with the charging current. Auxs must hold at least two entries, and both
            // get 2800.
            candidate.OverallLimit = (6000 - (railAlarm + singleBatteryChargingCurrent));
            candidate.CapacityLimit = (batteryCapacity - railRequiredCapacity);
            candidate.Auxs[0].Limit = 2800;
            candidate.Auxs[1].Limit = 2800;
            return candidate;
        }
    }
    
    /// <summary>
    /// Same Zone and Loop pair as Fpp3000Representation, but on the general AuxSourceRepresentation
    /// base.
    /// </summary>
    internal class Fpp5000Representation : AuxSourceRepresentation, IAuxSourceRepresentation, IFppRepresentation
    {
        
        public string Zone { get; set; }
        
        public Ixdalin.ST.SystemsDesigner.Common.Model.Node Loop { get; set; }
    }
}
#pragma warning restore 1591
