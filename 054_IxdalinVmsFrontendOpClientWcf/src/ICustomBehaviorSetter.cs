using System.ServiceModel.Description;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Lets the client attach extra WCF behaviors to an endpoint before a channel to the server is
    /// opened.
    /// </summary>
    public interface ICustomBehaviorSetter
    {
        /// <summary>
        /// Configures behavior in the service endpoint at the client side.
        /// </summary>
        /// <param name="endPoint"> Endpoint to configure with the new behavior element. </param>
        void Configure(ServiceEndpoint endPoint);
    }
}
