using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;

namespace Ixdalin.Access.MobileAccessBackend.Data.Models;

/// <summary>
/// The DB model for  for the Invite object.
/// </summary>
public class Invite
{
    /// <summary>
    /// Gets or sets the GUID of the Invite.
    /// </summary>
    public Guid InviteId { get; set; }

    /// <summary>
    /// Gets or sets the create date of the Invite.
    /// </summary>
    public DateTimeOffset CreateDate { get; set; }

    /// <summary>
    /// Gets or sets the valid to date of the Invite.
    /// </summary>
    public DateTimeOffset ValidTo { get; set; }

    /// <summary>
    /// Gets or sets the id of the invites creatore.
    /// </summary>
    public string CreatorUserId { get; set; }

    /// <summary>
    /// Gets or sets the status of the Invite.
    /// </summary>
    public InviteStatus InviteStatus { get; set; }

    /// <summary>
    /// Gets or sets the type of Invite.
    /// </summary>
    public InviteType InviteType { get; set; }

    /// <summary>
    /// Gets or sets the ACE card number.
    /// </summary>
    public string AceCardNumber { get; set; }

    /// <summary>
    /// Gets or sets the ACE card code data.
    /// </summary>
    public string AceCardCodeData { get; set; }

    /// <summary>
    /// Gets or sets the ACE card code data 2.
    /// </summary>
    public string AceCardCodeData2 { get; set; }

    /// <summary>
    /// Gets or sets the ACE card code data 3.
    /// </summary>
    public string AceCardCodeData3 { get; set; }

    /// <summary>
    /// Gets or sets the ACE card code data 4.
    /// </summary>
    public string AceCardCodeData4 { get; set; }

    /// <summary>
    /// Gets or sets the device certificate thumbprint.
    /// </summary>
    public string DeviceCertificateThumbprint { get; set; }

    /// <summary>
    /// Gets or sets the device certificate.
    /// </summary>
    public string DeviceCertificate { get; set; }

    /// <summary>
    /// Gets or sets the notification token.
    /// </summary>
    public string NotificationToken { get; set; }

    /// <summary>
    /// Gets or sets the Invite code.
    /// </summary>
    public string Thumbprint { get; set; }

    /// <summary>
    /// Gets or sets the device certificate subject.
    /// </summary>
    public string DeviceCertificateSubject { get; set; }

    /// <summary>
    /// Gets or sets the Installer reference for the Invite.
    /// </summary>
    public Installer Installer { get; set; }
}
