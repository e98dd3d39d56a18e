/*
 * Exposes invite operations for API version 1.0, each action forwarding its arguments to the
 * invite service and returning the service's result unchanged. The class-level [Authorize] guards
 * the back-channel actions that create, edit, read, search and delete invites. Accept and
 * CheckValidity are anonymous front-channel calls. Only the two create actions pass the caller's
 * username from the inherited CurrentUserInfo.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Configuration.Configuration;

namespace Ixdalin.Access.MobileAccessBackend.Controllers;

[Route("api/[controller]")]
[ApiController]
[ApiVersion("1.0")]
[Authorize]
public class InviteController(ILogger<InviteController> logger, IInviteService inviteService, System.Security.Claims.ClaimsPrincipal user) : BaseController<InviteController>(logger, user)
{
    private readonly IInviteService _inviteService = inviteService;

    [ApiSegment(ApiSegment.BackChannel)]
    [HttpPut("CreateCardholder", Name = "CreateCardholderInvite")]
    public Task<ResultModel<InviteDto>> CreateCardholderInvite(string publicMobileAccessUrl, string aceCardNumber, string aceCardCodeData, string aceCardCodeData2, string aceCardCodeData3, string aceCardCodeData4)
    {
        // The caller's username travels with the invite data, so the service can record who
        // created it.
        return _inviteService.CreateCardholderInviteAsync(publicMobileAccessUrl, aceCardNumber, aceCardCodeData, aceCardCodeData2, aceCardCodeData3, aceCardCodeData4, CurrentUserInfo.Username);
    }

    [ApiSegment(ApiSegment.BackChannel)]
    [HttpPut("CreateInstaller", Name = "CreateInstallerInvite")]
    public Task<ResultModel<InviteDto>> CreateInstallerInvite(string publicMobileAccessUrl, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes)
    {
        return _inviteService.CreateInstallerInviteAsync(publicMobileAccessUrl, firstName, lastName, companyName, email, phoneNumber, notes, CurrentUserInfo.Username);
    }

    /// <summary>
    /// inviteId must parse as a GUID for this route to match. The other simple parameters bind from
    /// the query string.
    /// </summary>
    [ApiSegment(ApiSegment.BackChannel)]
    [HttpPost("EditInstaller/{inviteId:guid}", Name = "EditInstallerInvite")]
    public Task<ResultModel<InviteDto>> EditInstallerInvite(string publicMobileAccessUrl, [FromRoute] Guid inviteId, string firstName, string lastName, string companyName, string email, string phoneNumber, string notes)
    {
        return _inviteService.EditInstallerInvite(publicMobileAccessUrl, inviteId, firstName, lastName, companyName, email, phoneNumber, notes);
    }

    [ApiSegment(ApiSegment.BackChannel)]
    [HttpGet("{inviteId}", Name = "GetInviteById")]
    public Task<ResultModel<InviteDto>> GetInviteById(Guid inviteId, string publicMobileAccessUrl)
    {
        return _inviteService.GetInviteAsync(publicMobileAccessUrl, inviteId);
    }

    [ApiSegment(ApiSegment.BackChannel)]
    [HttpPost(Name = "QueryInvites")]
    public Task<ResultModel<List<InviteDto>>> QueryInvites([FromBody] SearchInviteModel model, string publicMobileAccessUrl)
    {
        return _inviteService.SearchInvitesAsync(publicMobileAccessUrl, model);
    }

    [ApiSegment(ApiSegment.BackChannel)]
    [HttpDelete("{inviteId}", Name = "DeleteInviteById")]
    public Task<ResultModel> DeleteInviteById(Guid inviteId, CancellationToken cancellationToken)
    {
        // The request's cancellation token is passed through, so an aborted request can cancel the
        // delete.
        return _inviteService.DeleteInviteAsync(inviteId, cancellationToken);
    }

    /// <summary>
    /// [AllowAnonymous] overrides the class-level [Authorize], so unauthenticated devices can
    /// accept an invite; the Swagger filter likewise omits the oauth2 requirement here.
    /// </summary>
    [AllowAnonymous]
    [ApiSegment(ApiSegment.FrontChannel)]
    [HttpPost("Accept", Name = "AcceptInvite")]
    public Task<ResultModel<AcceptCredentialResponse>> AcceptInvite([FromBody] InviteAcceptRequest model, CancellationToken cancellationToken)
    {
        return _inviteService.AcceptInviteAsync(model, cancellationToken);
    }
    
    [AllowAnonymous]
    [ApiSegment(ApiSegment.FrontChannel)]
    [HttpPost("CheckValidity", Name = "CheckDeviceThumbprintsValidity")]
    public Task<ResultModel<List<string>>> CheckDeviceThumbprintsValidity([FromBody] string[] deviceThumbprints)
    {
        return _inviteService.CheckValidityAsync(deviceThumbprints);
    }
}
