/*
 * Answers whether an I2M1 node has any devices on its output line or its input line. Both methods
 * go from the node over its line interface to the line nodes, then check each line node's clients
 * connection. Interface ids are looked up by name on every call.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public static class I2M1Helper
    {
        /// <summary>
        /// Input-line clients with this product id do not count as devices in
        /// HasDevicesInInputLine.
        /// </summary>
        private static readonly int DamperInputId = 742;

        public static bool HasDevicesInOutputLine(Node i2m1, IModelHelper modelHelper)
        {
            int lineInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1LineRequiresTreeInterface);
            int outputLineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1OutputLineClientsInterface);

            return i2m1.Connections[lineInterfaceId].Nodes
                .Any(n => n.Connections.TryGetValue(outputLineClientsInterfaceId, out Connection connection) && connection.Nodes.Any());
        }

        public static bool HasDevicesInInputLine(Node i2m1, IModelHelper modelHelper)
        {
            int lineInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1LineRequiresTreeInterface);
            int inputLineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputLineClientsInterface);

            // Unlike the output check, a line whose only input clients carry DamperInputId reports
            // false.
            return i2m1.Connections[lineInterfaceId].Nodes
                .Any(n => n.Connections.TryGetValue(inputLineClientsInterfaceId, out Connection connection) && connection.Nodes.Any(p => p.ProductInfo.Id != DamperInputId));
        }
    }
}
