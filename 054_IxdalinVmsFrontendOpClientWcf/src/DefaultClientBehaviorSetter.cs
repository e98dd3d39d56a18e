/*
 * Applies default WCF client behavior to a service endpoint by delegating entirely to a shared
 * utility method.
 */
using System.ServiceModel.Description;
using Ixdalin.Utilities;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class DefaultClientBehaviorSetter : ICustomBehaviorSetter
    {
        public void Configure(ServiceEndpoint endPoint)
        {
            WcfUtilities.SetDefaultClientBehavior(endPoint);
        }
    }
}
