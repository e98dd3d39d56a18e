/*
 * Works out the power current of a TTY interface module for the power scheme and updates it as the
 * model changes. Recalculate keeps the module's own primary current and adds three things to its
 * aux current: the aux output of every node on its non-primary power-up connections, the aux
 * output of their in-scope children, and that of the first accessory on the fire brigade ESPA
 * accessory interface. The power-handler entry points return that result directly. "Count" changes
 * on peripheral products, and connection changes on the peripherals interface, push a recalculated
 * result to the shared calculator.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class TTYPowerHandler : BaseInterfaceModulePowerHandler, IPowerHandler, IAuxPowerHandler, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver, IPipelineCalculator
    {
        /// <summary>
        /// Ids of scoped products whose peripherals interface points down; only "Count" changes on
        /// these products trigger a recalculation.
        /// </summary>
        private readonly HashSet<int> _clients;
        private readonly int _fireBrigadeEspaAccessoryId;

        public TTYPowerHandler(
            IModelHelper helper,
            IRuntimeChangeController runtimeChange,
            IModelErrorRegister modelErrorRegister,
            ILocalizationService localizationService,
            ILanguageService languageService,
            PowerSchemeCalculator calculator,
            PowerSchemeDataService data)
            : base(helper, modelErrorRegister, localizationService, languageService, calculator, data)
        {
            runtimeChange.SubscribePropertyChanged("Count", this);

            int clientsId = _helper.GetInterfaceIdByName(FireModelDefinitions.IfamPeripherals);
            _fireBrigadeEspaAccessoryId = _helper.GetInterfaceIdByName(FireModelDefinitions.FireBrigadeEspaAccessoryInterface);
            runtimeChange.SubscribeConnectionChanged(clientsId, this);

            _clients = new HashSet<int>(_helper.ScopedProducts.Where(s =>
                s.Interfaces.ContainsKey(clientsId) && s.Interfaces[clientsId].IsDownDirection).Select(s => s.Id));
        }

        public string PowerSourceName
        {
            get { return FireModelDefinitions.AuxPowerTTY; }
        }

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
            // When this is a node's aux handler, the empty but non-null array keeps the predefined
            // zone property disabled in ZonePredefinedHandler and also keeps
            // ZoneUserDefinedHandler from enabling the user-defined zone.
            return System.Array.Empty<string>();
        }

        public string GetDefaultValue(Node node, PowerSourceInfo sourceInfo)
        {
            return string.Empty;
        }

        public PowerSchemeCurrentData ZoneChanged(Node auxSupply, InterfaceInfo interfaceInfo, Node node)
        {
            return Recalculate(auxSupply);
        }

        public void Calculate(Node node, SearchContext context)
        {
            _calculator.CurrentChanged(node, Recalculate(node));
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // The change is charged to the client's parent, whose current is recalculated and
            // reported; a client with no parent is ignored.
            if (_clients.Contains(change.Node.ProductInfo.Id))
            {
                Node parent = _helper.GetParent(change.Node);
                if (parent != null)
                {
                    _calculator.CurrentChanged(parent, Recalculate(parent));
                }
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            Node node = change.RemoteNode;
            // The work is deferred: the remote node is queued in the runtime pipeline with this
            // handler as its pipeline calculator.
            node.RuntimeContext.Runtime.AddToPipeline(this, node);
        }

        private PowerSchemeCurrentData Recalculate(Node node)
        {
            PowerSchemeCurrentData data = _calculator.GetProductCurrent(node);
            IEnumerable<Node> espaNodes = _data.GetPowerUpConnections(node).
                Where(s => !_data.IsPrimary(s.InterfaceInfo)).SelectMany(s => s.Nodes);

            PowerSchemeCurrent aux = PowerSchemeCurrent.Zero;
            // Example: own aux 10, one peripheral with output aux 5 and two in-scope children of 2
            // each, and an accessory with aux 3 give an aux line of 10 + 9 + 3 = 22; the primary
            // line stays as read.
            espaNodes.ForEach(s => aux += CalculateCurrentEspaAccessoryIfamProducts(s));

            PowerSchemeCurrent auxTty = CalculateCurrentEspaAccessoryTty(node);

            return new PowerSchemeCurrentData(data.PrimaryLine, data.AuxLine + aux + auxTty);
        }

        private PowerSchemeCurrent CalculateCurrentEspaAccessoryTty(Node tty)
        {
            if (tty.Connections.TryGetValue(_fireBrigadeEspaAccessoryId, out Connection connection) &&
                connection.Nodes.Any())
            {
                // Only the first connected accessory counts; with none, the accessory term is
                // zero.
                Node espaAccessory = connection.Nodes.First();
                return _calculator.GetOutputCurrent(espaAccessory).AuxLine;
            }
            return PowerSchemeCurrent.Zero;
        }

        private PowerSchemeCurrent CalculateCurrentEspaAccessoryIfamProducts(Node ifamProduct)
        {
            PowerSchemeCurrent productAux = _calculator.GetOutputCurrent(ifamProduct).AuxLine;
            _helper.GetInScopeChildren(ifamProduct).ForEach(n => productAux += _calculator.GetOutputCurrent(n).AuxLine);
            return productAux;
        }
    }
}
