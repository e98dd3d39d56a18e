using System;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.DeviceControl;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Access
{
    /// <summary>
    /// Service to control ACS devices (DIPs, Readers, Doors).
    /// </summary>
    public interface IAccessClient
    {
        /// <summary>
        /// Sends the response to a command to put a specific reader to allow entry state.
        /// </summary>
        /// <param name="readerId">The reader id to be notified.</param>
        /// <param name="credentialId">The credential id of the card owner.</param>
        /// <param name="firstName">The first name of the card owner.</param>
        /// <param name="lastName">The last name of the card owner.</param>
        /// <param name="isAccessGranted">Indicates if is access is granted.</param>
        /// <returns>
        /// A task that awaits <see cref="AccessClient.SendResponseToAccessRequestFromReaderAsync"/> execution.
        /// </returns>
        Task SendResponseToAccessRequestFromReaderAsync(Guid readerId, string credentialId, string firstName, string lastName, bool isAccessGranted);

        /// <summary>
        /// Sends the command to an ACS door.
        /// </summary>
        /// <param name="doorId">The door's identifier.</param>
        /// <param name="doorCommand">Command for the status of an one access control system door.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        Task SendCommandToAcsDoorAsync(Guid doorId, DoorCommand doorCommand, AuthorizationContext authContext);

        ///<summary>
        /// Sends the grant access command to a specific reader asynchronously.
        ///</summary>
        ///<param name="readerId">The reader id to be notified.</param>
        ///<returns>The task of the async operation.</returns>
        Task SendGrantAccessToAcsReaderAsync(Guid readerId);
    }
}
