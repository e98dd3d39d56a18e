/*
 * Contract for the invite lifecycle: creating cardholder invites from card data and installer
 * invites from contact details, editing installer invites, reading and searching invites, deleting
 * them, accepting them from a device, and checking device thumbprints. Every call that returns
 * InviteDto takes regServerAddress, because the DTO needs it to build the invite link.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface IInviteService
    {
        Task<ResultModel<InviteDto>> CreateCardholderInviteAsync(string regServerAddress, string aceCardNumber, string aceCardCodeData, string aceCardCodeData2, string aceCardCodeData3, string aceCardCodeData4, string creatorUserId);
        
        Task<ResultModel<InviteDto>> CreateInstallerInviteAsync(string regServerAddress, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes, string creatorUserId);

        Task<ResultModel<InviteDto>> EditInstallerInvite(string regServerAddress, Guid inviteId, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes);

        Task<ResultModel<InviteDto>> GetInviteAsync(string regServerAddress, Guid inviteId);

        Task<ResultModel<List<InviteDto>>> SearchInvitesAsync(string regServerAddress, SearchInviteModel model);

        Task<ResultModel> DeleteInviteAsync(Guid inviteId, CancellationToken cancellationToken);

        /// <summary>
        /// Acceptance takes the invite ID, a CSR and a push token, and answers with company
        /// identity and certificates.
        /// </summary>
        Task<ResultModel<AcceptCredentialResponse>> AcceptInviteAsync(InviteAcceptRequest model, CancellationToken cancellationToken);

        Task<ResultModel<List<string>>> CheckValidityAsync(string[] deviceThumbprints);

        /// <summary>
        /// Returns the invites touched when all are moved to the current thumbprint.
        /// </summary>
        Task<ResultModel<List<Invite>>> UpdateAllWithCurrentThumbprintAsync();
    }
}
