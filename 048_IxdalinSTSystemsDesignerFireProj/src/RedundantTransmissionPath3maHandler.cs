/*
 * Keeps a module's redundant transmission paths in step with the number of its lines that have
 * devices. The constructor subscribes to connection changes on the redundant line-clients
 * interface. Each change leads to the client's parent module. If that module has the transmission
 * path connection, Update compares the two counts and creates or removes path nodes until the
 * summed path Count equals the line count.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Service to update TransmissionPath to fit the current devices that are connected to TwentymALineClients.
    /// </summary>
    internal class RedundantTransmissionPath3maHandler : IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private readonly IModelHelper _modelHelper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IRuntimeChangeController _runtimeChangeController;
        /// <summary>
        /// Both interface ids are looked up by name once, in the constructor: the line-clients id
        /// is the one subscribed to, and the path id is the module connection kept in step.
        /// </summary>
        private readonly int _lineClientsId;
        private readonly int _transmissionPathId;

        /// <summary>
        /// Initializes a new instance of the <see cref="RedundantTransmissionPath3maHandler"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtimeHelper">The runtime helper.</param>
        /// <param name="runtimeChangeController">The runtime change controller.</param>
        public RedundantTransmissionPath3maHandler(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController)
        {
            _modelHelper = modelHelper;
            _runtimeHelper = runtimeHelper;
            _runtimeChangeController = runtimeChangeController;

            _lineClientsId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.TwentymALineClients_Redundant);
            _transmissionPathId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.RedundantTransmissionPath3maInterface);
            _runtimeChangeController.SubscribeConnectionChanged(_lineClientsId, this);
        }

        /// <summary>
        /// Changes the connection.
        /// </summary>
        /// <param name="change">The connection change.</param>
        /// <param name="context">The runtime context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            var client = change.RemoteNode;
            var module = _modelHelper.GetParent(client);
            // The null-conditional gives a nullable bool, so a client with no parent is handled
            // like a module without the path connection, and nothing happens.
            if (module?.Connections.ContainsKey(_transmissionPathId) == true)
            {
                Update(module, context);
            }
        }

        private void Update(Node module, SearchContext context)
        {
            // Only child lines that have at least one child of their own are counted, so an empty
            // line needs no path. Paths are summed by Count because one path node may stand for
            // several.
            var clients = _modelHelper.GetScopedChildren(module).Count(l => _modelHelper.GetScopedChildren(l).Any());
            var transmissionPaths = module.Connections[_transmissionPathId].Nodes.Sum(n => n.Count);
            if (clients > transmissionPaths)
            {
                for (var i = 0; i < clients - transmissionPaths; i++)
                {
                    ConnectTransmissionPath(module, context);
                }
            }
            else
            {
                // Removal takes away whole nodes, so it can go too far. For example, with 2 lines
                // and one path node of Count 3, that node is removed and the sum drops to 0; the
                // loop below then adds two new paths of Count 1.
                while (module.Connections[_transmissionPathId].Nodes.Sum(n => n.Count) > clients)
                {
                    DisconnectTransmissionPath(module, context);
                }

                for (var i = module.Connections[_transmissionPathId].Nodes.Sum(n => n.Count); i < clients; i++)
                {
                    ConnectTransmissionPath(module, context);
                }
            }
        }

        private void ConnectTransmissionPath(Node module, SearchContext context)
        {
            var type = module.Connections[_transmissionPathId].InterfaceInfo;
            var productInfo = type.Products.First();
            // Each new path is created with Count 1, which is why Update adds one path per missing
            // line. Products.First throws if the interface lists no product.
            var transmissionPath = _runtimeHelper.CreateNewAndConnect(productInfo, 1, null, module, context);
            _runtimeHelper.Connect(module, type, transmissionPath, context);
        }

        private void DisconnectTransmissionPath(Node module, SearchContext context)
        {
            // Removes the first path node, whatever its Count.
            var transmissionPath = module.Connections[_transmissionPathId].Nodes.FirstOrDefault();
            if (transmissionPath != null)
            {
                _runtimeHelper.Remove(transmissionPath, context);
            }
        }
    }
}
