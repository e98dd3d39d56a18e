/*
 * Power handler for nodes fed over an interface module. It interpolates the primary current
 * between standby and alarm by how many providers are attached, then adds the aux-line draw of
 * nodes on secondary power-up connections. Add, both Calculate overloads, ZoneChanged and
 * PropertyChanged all recompute from scratch through Recalculate. Connection changes on the
 * key-deposit interface instead queue the remote node in the runtime pipeline, which later calls
 * Calculate(node, context).
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class ENOPowerHandler : BaseInterfaceModulePowerHandler, IPowerHandler, IAuxPowerHandler, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver, IPipelineCalculator
    {
        /// <summary>
        /// Ids of products whose key-deposit interface is down-direction. Only Count changes on
        /// nodes of these products trigger a recalculation.
        /// </summary>
        private readonly HashSet<int> _clients;
        private readonly int _modulesToChildrenInterfacesAttribute;

        public ENOPowerHandler(IModelHelper helper, IRuntimeChangeController runtimeChange, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService, ILanguageService languageService, PowerSchemeCalculator calculator, PowerSchemeDataService data)
            : base(helper, modelErrorRegister, localizationService, languageService, calculator, data)
        {
            {
                runtimeChange.SubscribePropertyChanged("Count", this);
                var clientsId = _helper.GetInterfaceIdByName(FireModelDefinitions.KeyDepositsToEno);
                runtimeChange.SubscribeConnectionChanged(clientsId, this);
                _clients = new HashSet<int>(_helper.ScopedProducts
                    .Where(s => s.Interfaces.ContainsKey(clientsId) && s.Interfaces[clientsId].IsDownDirection)
                    .Select(s => s.Id));
            }
            _modulesToChildrenInterfacesAttribute = helper.GetAttributeId(FireModelDefinitions.ModulesToChildrenInterfacesAttribute);
        }

        public string PowerSourceName => FireModelDefinitions.AuxPowerENO;

        public PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            return Recalculate(node);
        }

        public PowerSchemeCurrentData Calculate(Node node)
        {
            return Recalculate(node);
        }

        public string[] GetPossibleValues(Node node)
        {
            return new string[0];
        }

        public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
        {
            return string.Empty;
        }

        public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
        {
            return Recalculate(auxSupply);
        }

        /// <summary>
        /// Pipeline entry reached after ConnectionChanged queues a node. It publishes the
        /// recomputed current through the calculator.
        /// </summary>
        public void Calculate(Node node, SearchContext context)
        {
            _calculator.CurrentChanged(node, Recalculate(node));
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            if (_clients.Contains(change.Node.ProductInfo.Id))
            {
                _calculator.CurrentChanged(change.Node, Recalculate(change.Node));
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            change.RemoteNode.RuntimeContext.Runtime.AddToPipeline(this, change.RemoteNode);
        }

        /// <summary>
        /// Uses the node's first connection whose interface has the modules-to-children attribute,
        /// and First throws if there is none. It sums the Count of powered-up nodes whose product
        /// that interface accepts to get the provider count. Aux draw from non-primary connections
        /// is added to the primary side, and the aux line returned is zero.
        /// </summary>
        private PowerSchemeCurrentData Recalculate(Node node)
        {
            var current = _calculator.GetProductCurrent(node);
            IEnumerable<Connection> powerUpConnections = _data.GetPowerUpConnections(node);
            IEnumerable<Node> nodes = _data.GetPowerUpConnections(node).SelectMany(s => s.Nodes);
            Connection connection =
                node.Connections.Values.First(
                    s => s.InterfaceInfo.Attributes.ContainsInt(_modulesToChildrenInterfacesAttribute));
            int multiplicity = connection.InterfaceInfo.Multiplicity;
            int provider = nodes.Where(s => connection.InterfaceInfo.Products.Contains(s.ProductInfo)).Sum(s => s.Count);
            IEnumerable<Node> secondaryNodes = powerUpConnections.Where(s => !_data.IsPrimary(s.InterfaceInfo)).SelectMany(s => s.Nodes);
            PowerSchemeCurrent aux = PowerSchemeCurrent.Zero;
            secondaryNodes.ForEach(s =>
            {
                aux += _calculator.GetOutputCurrent(s).AuxLine;
            });
            // For example, standby 10, alarm 50 and 2 providers on a multiplicity of 4 give 10 +
            // 40 × 2 / 4 = 30, which is passed as both constructor arguments.
            var primary = current.PrimaryLine.Standby +
                (current.PrimaryLine.Alarm - current.PrimaryLine.Standby) * provider / multiplicity;
            return new PowerSchemeCurrentData(new PowerSchemeCurrent(primary, primary) + aux, PowerSchemeCurrent.Zero);
        }
    }
}
