/*
 * Two IPowerHandler implementations that turn a node into primary and aux current sums for the
 * power scheme. Both Add methods take the node's cached calculation from its property bag, or
 * compute it through PowerSchemeCalculator when it is absent. They then add the incoming current
 * to the primary line only. SingularPowerHandler.Calculate returns the calculator's product
 * current. SourceDependentPowerHandler.Calculate returns an aux current chosen by the node's aux
 * power source, and it clears the cached calculation when that source changes.
 */
using System.Collections.Generic;
using System.Globalization;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class SingularPowerHandler : IPowerHandler
    {
        private readonly PowerSchemeCalculator _calculator;

        public SingularPowerHandler(PowerSchemeCalculator calculator)
        {
            _calculator = calculator;
        }

        /// <summary>
        /// Only the primary line grows by the downstream current; the aux line passes through
        /// unchanged.
        /// </summary>
        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            var calculations = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);

            if (calculations == null)
            {
                // Happens if an older design or one without pre-calculated values is loaded after a restart
                calculations = _calculator.GetProductCurrent(node);
            }

            return CreateResult(node, calculations.PrimaryLine + data, calculations.AuxLine);
        }

        public PowerSchemeCurrentData Calculate(Node node)
        {
            return _calculator.GetProductCurrent(node);
        }

        /// <summary>
        /// Hook for subclasses to adjust the result; here it only pairs the two lines.
        /// </summary>
        protected virtual PowerSchemeCurrentData CreateResult(Node node, PowerSchemeCurrent primary, PowerSchemeCurrent aux)
        {
            return new PowerSchemeCurrentData(primary, aux);
        }
    }

    internal class SourceDependentPowerHandler : IPowerHandler, IRuntimeChangePropertyObserver
    {
        private readonly PowerSchemeCalculator _calculator;
        private readonly int _sourceDependentAuxCurrent;
        /// <summary>
        /// Parsed aux currents keyed by model name plus power source, shared by every node that
        /// this instance handles.
        /// </summary>
        private readonly Dictionary<string, PowerSchemeCurrent> _auxCurrents;

        public SourceDependentPowerHandler(IModelHelper modelHelper, IRuntimeChangeController changeController, PowerSchemeCalculator calculator)
        {
            modelHelper.ThrowIfNullFast();
            changeController.ThrowIfNullFast();
            calculator.ThrowIfNullFast();
            _calculator = calculator;
            _auxCurrents = new Dictionary<string, PowerSchemeCurrent>();

            _sourceDependentAuxCurrent = modelHelper.GetAttributeId(FireModelDefinitions.SourceDependentAuxCurrentAttribute);
            // The subscription makes PropertyChanged run whenever a node's aux power source
            // property changes.
            changeController.SubscribePropertyChanged(FireModelDefinitions.AuxPowerSourceProperty, this);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            change.ThrowIfNullFast();

            // Only products that define source-dependent aux currents lose their cached
            // calculation, so the next Add recomputes it through the calculator.
            if (change.Node.ProductInfo.Attributes.ContainsString(_sourceDependentAuxCurrent))
            {
                // Recalculate the calculation of aux powersum
                change.Node.PropertyBag.SetProperty(
                    FireModelDefinitions.PowerNodeCalculationProperty,
                    null);
            }
        }

        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            var calculations = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);

            if (calculations == null)
            {
                // Happens if an older design or one without pre-calculated values is loaded after a restart
                calculations = _calculator.GetProductCurrent(node);
            }

            return CreateResult(node, calculations.PrimaryLine + data, calculations.AuxLine);
        }

        /// <summary>
        /// Returns zero primary current and the source's aux current times node.Count. A source
        /// that is missing from the product's definitions returns PowerSchemeCurrentData.Zero.
        /// </summary>
        public PowerSchemeCurrentData Calculate(Node node)
        {
            string powerSource = _calculator.GetNodeSource(node).AuxPower;
            string id = GetProductAndSourceId(node, powerSource);

            InitNode(node, id);
            if (_auxCurrents.TryGetValue(id, out PowerSchemeCurrent current))
            {
                return CreateResult(node, PowerSchemeCurrent.Zero, current * node.Count);
            }

            return PowerSchemeCurrentData.Zero;
        }

        protected virtual PowerSchemeCurrentData CreateResult(Node node, PowerSchemeCurrent primary, PowerSchemeCurrent aux)
        {
            return new PowerSchemeCurrentData(primary, aux);
        }

        private string GetProductAndSourceId(Node node, string source)
        {
            return node.ProductInfo.Model.Name + " " + source;
        }

        /// <summary>
        /// Returns early only when the key for the current source is already cached. Otherwise
        /// every definition for the product is parsed again, so an undefined source is re-parsed on
        /// each call.
        /// </summary>
        private void InitNode(Node node, string prodSourceId)
        {
            if (_auxCurrents.ContainsKey(prodSourceId))
            {
                return;
            }

            // The attribute holds entries such as "LSN/0.01/0.005" separated by ';', giving
            // source, alarm and standby, parsed with invariant culture. An entry with fewer than
            // three parts or a bad number throws.
            if (node.ProductInfo.Attributes.TryGet(_sourceDependentAuxCurrent, out string defs))
            {
                foreach (string s in defs.Split(';'))
                {
                    string[] split = s.Split('/');
                    string powerSource = split[0];
                    decimal alarm = decimal.Parse(split[1], CultureInfo.InvariantCulture);
                    decimal standby = decimal.Parse(split[2], CultureInfo.InvariantCulture);
                    // The constructor takes standby first, the reverse of the order in the string.
                    var current = new PowerSchemeCurrent(standby, alarm);
                    string key = GetProductAndSourceId(node, powerSource);
                    _auxCurrents[key] = current;
                }
            }
        }
    }
}
