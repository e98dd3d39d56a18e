using System.ServiceModel.Channels;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Extends a base WCF binding so that the client side matches the binding configuration the
    /// server expects.
    /// </summary>
    public interface ICustomBindingFactory
    {
        /// <summary>
        /// Returns a binding for cctv servers.
        /// </summary>
        /// <param name="binding"> Base binding that may be extended by custom client binding in order to match the server configuration. </param>
        /// <returns> Custom binding that matches the given base binding. </returns>
        Binding CreateBinding(Binding binding);
    }
}
