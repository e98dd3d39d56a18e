/*
 * Routes card-holder calls to the single-site client registered for the target server. Lookups are
 * routed by the given server id, and reader responses by the ServerId part of the reader's
 * InstanceId. AddSingleSiteClient accepts only IAccessCardHolderClient instances and quietly skips
 * servers whose id is Guid.Empty, so such servers never get an entry in Clients.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Access
{
    public class AccessCardHolderMultisiteClient : MultisiteClientBase<IAccessCardHolderClient, IAccessCardHolderClient>, IAccessCardHolderClient
    {
        public Task<CredentialHolderResult[]> GetCredentialHoldersAsync(Guid serverId, CredentialHolderQueryParameters[] queryParameters)
        {
            if (serverId == Guid.Empty)
            {
                throw new ArgumentNullException("serverId");
            }

            // Clients is indexed directly with no presence check. The additional-data
            // multi-client, by contrast, uses TryGetValue and ignores unknown servers.
            return Clients[serverId].GetCredentialHoldersAsync(serverId, queryParameters);
        }

        public Task SendResponseToAccessRequestFromReaderAsync(InstanceId readerId, string credentialId, string firstName, string lastName, bool isAccessGranted)
        {
            if (readerId == null || InstanceId.Empty.Equals(readerId))
            {
                throw new ArgumentException("Invalid readerId.", "readerId");
            }

            // credentialId is not checked here; the single-site client checks it after routing.
            return Clients[readerId.ServerId].SendResponseToAccessRequestFromReaderAsync(
                readerId,
                credentialId,
                firstName,
                lastName,
                isAccessGranted);
        }

        public override void AddSingleSiteClient(ICentralServerProxyInfo serverProxyInfo, ISingleSiteClient singleSiteClient)
        {
            if (serverProxyInfo == null)
            {
                throw new ArgumentNullException("serverProxyInfo");
            }

            // The type is checked before registration, so every entry in Clients can be called
            // through IAccessCardHolderClient.
            if (!(singleSiteClient is IAccessCardHolderClient))
            {
                throw new ArgumentException("Invalid type passed.", "singleSiteClient");
            }

            // A server without an id is left out instead of being registered under Guid.Empty.
            if (!Guid.Empty.Equals(serverProxyInfo.ServerId))
            {
                base.AddSingleSiteClient(serverProxyInfo, singleSiteClient);
            }
        }
    }
}
