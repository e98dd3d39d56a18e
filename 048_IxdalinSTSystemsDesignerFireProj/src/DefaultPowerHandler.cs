/*
 * Default power handler. The primary line is the node's own product draw times Count plus what its
 * powered-up nodes draw, and the aux line is its aux draw times Count.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class DefaultPowerHandler : IPowerHandler
    {
        protected readonly PowerSchemeDataService _data;
        protected readonly PowerSchemeCalculator _calculator;

        public DefaultPowerHandler(PowerSchemeDataService data, PowerSchemeCalculator calculator)
        {
            _data = data;
            _calculator = calculator;
        }

        /// <summary>
        /// Reuses the node's stored calculation if there is one, otherwise product current × Count.
        /// The incoming data is added to the primary line only.
        /// </summary>
        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            var current = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);

            if (current == null)
            {
                var product = _calculator.GetProductCurrent(node);
                current = new PowerSchemeCurrentData(product.PrimaryLine * node.Count, product.AuxLine * node.Count);
            }

            return CreateResult(node, current.PrimaryLine + data, current.AuxLine);
        }

        public PowerSchemeCurrentData Calculate(Node node)
        {
            var powerUpConnections = _data.GetPowerUpConnections(node);
            var current = _calculator.GetProductCurrent(node);
            PowerSchemeCurrent input = PowerSchemeCurrent.Zero;
            foreach (var connection in powerUpConnections)
            {
                connection.Nodes.ForEach(n =>
                {
                    input += _calculator.GetOutputCurrent(n).PrimaryLine;
                });
            }

            // For example, Count 2, product primary 10 and up nodes drawing 5 and 7 give a primary
            // of 12 + 20 = 32.
            return CreateResult(node, input + current.PrimaryLine * node.Count, current.AuxLine * node.Count);
        }

        /// <summary>
        /// Virtual so that subclasses can adjust the result before it is returned.
        /// </summary>
        protected virtual PowerSchemeCurrentData CreateResult(Node node, PowerSchemeCurrent primary, PowerSchemeCurrent aux)
        {
            return new PowerSchemeCurrentData(primary, aux);
        }
    }
}
