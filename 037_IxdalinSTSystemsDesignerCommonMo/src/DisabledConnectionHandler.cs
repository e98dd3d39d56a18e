/*
 * Base connection handler that forwards enabling and disabling of a node's interface to an
 * injected manager, passing itself along with the node and interface. Subclasses decide how errors
 * for a node are registered and unregistered.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public abstract class DisabledConnectionHandler : IDisabledConnectionHandler
    {
        private readonly IDisabledConnectionManager _disabledConnectionManager;

        protected DisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager)
        {
            _disabledConnectionManager = disabledConnectionManager;
        }

        public abstract void RegisterError(Node node);
        public abstract void UnRegisterError(Node node);

        public void SetEnabled(Node node, InterfaceInfo interfaceInfo)
        {
            _disabledConnectionManager.Enable(node, interfaceInfo, this);
        }

        public void SetDisabled(Node node, InterfaceInfo interfaceInfo)
        {
            _disabledConnectionManager.Disable(node, interfaceInfo, this);
        }
    }
}
