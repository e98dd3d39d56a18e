/*
 * Receives calls from IDisabledConnectionManager to turn a node's interface connection on or off
 * and to register or unregister a node's error.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDisabledConnectionHandler
    {
        void SetEnabled(Node node, InterfaceInfo interfaceInfo);

        void SetDisabled(Node node, InterfaceInfo interfaceInfo);

        void RegisterError(Node node);

        void UnRegisterError(Node node);
    }
}
