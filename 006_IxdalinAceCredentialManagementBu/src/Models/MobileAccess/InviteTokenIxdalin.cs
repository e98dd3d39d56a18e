using System;
using System.Security.Claims;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;

/// <summary>
/// Invite token payload made of public fields rather than properties.
/// </summary>
public class InviteTokenIxdalin
{
    /// <summary>
    /// inviteId
    /// </summary>
    public Guid InviteID;
    /// <summary>
    /// userType
    /// </summary>
    public string UserType;
    /// <summary>
    /// RegServerAddress
    /// </summary>
    public string RegServerAddress;

    /// <summary>
    /// Thumbprint carried along with the invite so the registration side can match it.
    /// </summary>
    public string Thumbprint;
}
