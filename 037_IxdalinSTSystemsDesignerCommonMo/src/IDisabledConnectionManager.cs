/*
 * Disables or enables a node's interface connection, given on each call the
 * IDisabledConnectionHandler to act through.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDisabledConnectionManager
    {
        void Disable(Node node, InterfaceInfo interfaceInfo, IDisabledConnectionHandler handler);

        void Enable(Node node, InterfaceInfo interfaceInfo, IDisabledConnectionHandler handler);
    }
}
