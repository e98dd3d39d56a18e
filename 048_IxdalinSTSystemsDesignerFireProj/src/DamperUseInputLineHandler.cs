namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Collections.Generic;
    using System.Linq;

    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Handler adding or removing an input damper from the I2M1 based on I2M1 line addition or removel.
    /// </summary>
    internal class DamperUseInputLineHandler : IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private readonly IModelHelper _modelHelper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly int _inputLineClientsInterfaceId;
        private readonly int _i2M1LineRequiresTreeInterfaceId;
        private readonly int _i2M1DamperInputToDamperInterfaceId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DamperUseInputLineHandler"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtimeHelper">The runtime helper.</param>
        /// <param name="runtimeChangeController">The runtime change controller.</param>
        public DamperUseInputLineHandler(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController)
        {
            _modelHelper = modelHelper;
            _runtimeHelper = runtimeHelper;

            var outputClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1OutputLineClientsInterface);
            _inputLineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputLineClientsInterface);
            _i2M1LineRequiresTreeInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1LineRequiresTreeInterface);
            _i2M1DamperInputToDamperInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1DamperInputToDamperInterface);

            // Only connection changes on the output-clients interface reach this handler; the
            // other interface ids are looked up once here so each change avoids repeated name
            // lookups.
            runtimeChangeController.SubscribeConnectionChanged(outputClientsInterfaceId, this);
        }

        /// <summary>
        /// Calculation on the input damper if line is added or removed
        /// </summary>
        /// <param name="change">
        /// The change.
        /// </param>
        /// <param name="context">
        /// The search context.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="change"/> is <see langword="null"/>.
        /// </exception>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // Changes on nodes whose product lacks the damper-input-to-damper interface are
            // ignored, so ordinary output clients never create or remove an input damper.
            if (!change.Node.ProductInfo.Interfaces.Any(i => i.Key == _i2M1DamperInputToDamperInterfaceId))
            {
                return;
            }

            var remoteNode = change.RemoteNode;
            // The input line is searched on the parent of the remote node, not on the remote node
            // itself.
            var remoteNodeParent = _modelHelper.GetParent(remoteNode); // I2M1
            if (change.Connect)
            {
                var i2M1LineNode = I2m1InputLine(remoteNodeParent);
                CreateInputDamper(change.Node, i2M1LineNode, context);
            }
            else
            {
                DeleteInputDamper(change.Node, context);
            }
        }

        /// <summary>
        /// Create the input damper
        /// </summary>
        /// <param name="damper">I2M1 (for Damper)</param>
        /// <param name="inputLine">parent[I2M1InputLine] from I2M1DamperUseLine </param>
        /// <param name="ctx">search context</param>
        private void CreateInputDamper(Node damper, Node inputLine, SearchContext ctx)
        {
            // The first product offered on the damper-input interface is used; an empty product
            // list makes First throw.
            var productInfo = damper.ProductInfo.Interfaces[_i2M1DamperInputToDamperInterfaceId].Products.First();
            var inputDamper = _runtimeHelper.CreateNewAndConnect(productInfo, 1, productInfo.Interfaces[_inputLineClientsInterfaceId], inputLine, ctx);
            // Marked as calculated because this handler creates and removes it, not the user.
            inputDamper.CalculatedNode = true;

            // The input damper is linked back to the damper only after it exists on the input
            // line, which gives DeleteInputDamper the connection it searches.
            _runtimeHelper.Connect(inputDamper, productInfo.Interfaces[_i2M1DamperInputToDamperInterfaceId], damper, ctx, 1);
        }

        /// <summary>
        /// Delete Input damper from I2M1 (line removed)
        /// </summary>
        /// <param name="damper">I2M1 node</param>
        /// <param name="ctx">search context</param>
        private void DeleteInputDamper(Node damper, SearchContext ctx)
        {
            // Only the first connected input damper is removed; if none is connected, a disconnect
            // does nothing.
            var inputDamper = damper.Connections[_i2M1DamperInputToDamperInterfaceId].Nodes.FirstOrDefault();
            if (inputDamper != null)
            {
                _runtimeHelper.Remove(inputDamper, ctx);
            }
        }

        /// <summary>
        /// Search for the first I2m1 input line node in I2M1 input dampers group (Ordering by id and take first value)
        /// </summary>
        /// <param name="i2m1">I2M1 node</param>
        /// <returns>I2M1 input line node</returns>
        private Node I2m1InputLine(Node i2m1)
        {
            // Lines are ordered by DebugId so the same line is chosen on every run. First throws
            // if no line has an input-line-clients connection, so a connect on a module without
            // one fails rather than being skipped.
            return i2m1.Connections[_i2M1LineRequiresTreeInterfaceId].Nodes
                .OrderBy(n => n.DebugId)
                .First(n => n.Connections.TryGetValue(_inputLineClientsInterfaceId, out _));
        }
    }
}
