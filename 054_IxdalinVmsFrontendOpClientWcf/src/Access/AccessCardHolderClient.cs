/*
 * Serves card-holder lookups and reader access responses for one site. Holder lookups go through
 * the data-access service session of the server this client is bound to. Reader responses are
 * handed to a separate access client that is supplied at construction. A holder lookup throws for
 * any other server id, and it returns an empty array without calling the service when the server
 * does not report the GetCredentialHolders method of DataAccess as supported.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Access
{
    public class AccessCardHolderClient : SingleSiteClient<IDataAccessServiceAsync, IAccessCardHolderClient>, IAccessCardHolderClient
    {
        private readonly IAccessClient controlServiceClient;

        public AccessCardHolderClient(ICentralServerProxyInfo parent, IClient<IDataAccessServiceAsync> client, IAccessClient controlServiceClient)
            : base(parent, client)
        {
            this.controlServiceClient = controlServiceClient;
        }

        public async Task<CredentialHolderResult[]> GetCredentialHoldersAsync(Guid serverId, CredentialHolderQueryParameters[] queryParameters)
        {
            ArgumentGuard.VerifyEmpty(serverId, "serverId");

            // A single-site client answers only for its own server, so a lookup meant for another
            // site is an argument error rather than a silent empty result.
            if (!Parent.ServerId.Equals(serverId))
            {
                throw new ArgumentException("Ivalid serverId.", "serverId");
            }

            var emptyArray = Task.FromResult(new CredentialHolderResult[0]);
            // A server that does not advertise the operation gets no call at all, and the caller
            // receives an empty array.
            if (!IsMethodSupported("GetCredentialHolders", "DataAccess"))
            {
                return await emptyArray;
            }

            // The empty array is passed as the default value for the session call, and only Item1
            // of the returned tuple is handed back.
            var result = await Client.Session.TryCallOperationAsync(service => service.GetCredentialHoldersAsync(queryParameters), new CredentialHolderResult[0]);
            return result.Item1;
        }

        public Task SendResponseToAccessRequestFromReaderAsync(InstanceId readerId, string credentialId, string firstName, string lastName, bool isAccessGranted)
        {
            // Only the reader's object id goes on to the access client. The server part is not
            // needed because this instance already serves a single site.
            if (readerId == null || InstanceId.Empty.Equals(readerId))
            {
                throw new ArgumentException("Invalid readerId.", "readerId");
            }

            ArgumentGuard.VerifyNullOrEmpty(credentialId, "credentialId");

            return controlServiceClient.SendResponseToAccessRequestFromReaderAsync(
                readerId.ObjectId,
                credentialId,
                firstName,
                lastName,
                isAccessGranted);
        }

        /// <summary>
        /// Replaces the base flag with a plain settable auto-property.
        /// </summary>
        protected override bool IsClientEnabled { get; set; }
    }
}
