/*
 * Declares a callback that receives the node, interface and host passed when a disconnection is
 * reported.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeInterfaceDisconnectingBehavior
    {
        void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host);
    }
}
