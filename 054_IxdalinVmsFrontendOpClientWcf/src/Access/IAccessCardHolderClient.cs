using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Access
{
    /// <summary>
    /// Interface for access card holder client.
    /// </summary>
    public interface IAccessCardHolderClient
    {
        /// <summary>
        /// Executes cardholder query on a given server.
        /// </summary>
        /// <param name="serverId">Server id.</param>
        /// <param name="queryParameters">Query parameters.</param>
        /// <returns>Query result.</returns>
        Task<CredentialHolderResult[]> GetCredentialHoldersAsync(Guid serverId, CredentialHolderQueryParameters[] queryParameters);

        /// <summary>
        /// Returns the request forward from the access control system to a viewer
        /// </summary>
        /// <param name="readerId">The reader id to be notified.</param>
        /// <param name="credentialId">The credential id of the card owner.</param>
        /// <param name="firstName">The first name of the card owner.</param>
        /// <param name="lastName">The last name of the card owner.</param>
        /// <param name="isAccessGranted">Indicates if is access is granted.</param>
        Task SendResponseToAccessRequestFromReaderAsync(InstanceId readerId, string credentialId, string firstName, string lastName, bool isAccessGranted);
    }
}
