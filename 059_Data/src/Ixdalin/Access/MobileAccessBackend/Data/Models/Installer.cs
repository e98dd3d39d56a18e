namespace Ixdalin.Access.MobileAccessBackend.Data.Models;

/// <summary>
/// DB model for the Installer object.
/// </summary>
public class Installer
{
    /// <summary>
    /// Gets or sets the Guid of the Installer.
    /// </summary>
    public Guid InstallerId { get; set; }

    /// <summary>
    /// Gets or sets the InviteId refernce.
    /// </summary>
    public Guid InviteId { get; set; }

    /// <summary>
    /// Gets or sets the Invite reference.
    /// </summary>
    public Invite Invite { get; set; }

    /// <summary>
    /// Gets or sets the first name of the Installer.
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets the last name of the Installer.
    /// </summary>
    public string LastName { get; set; }

    /// <summary>
    /// Gets or sets the company name of the Installer.
    /// </summary>
    public string CompanyName { get; set; }

    /// <summary>
    /// Gets or sets the email address of the Installer.
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    /// Gets or sets the phone number of the Installer.
    /// </summary>
    public string PhoneNumber { get; set; }

    /// <summary>
    /// Gets or sets the notes for the Installer.
    /// </summary>
    public string Notes { get; set; }
}
