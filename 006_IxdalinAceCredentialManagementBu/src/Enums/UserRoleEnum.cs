namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

/// <summary>
/// Describes user role
/// </summary>
[Flags]
public enum UserRoleEnum
{
    /// <summary>
    /// Values are single bits so roles can be combined with bitwise OR, for example Admin |
    /// Operator gives 6.
    /// </summary>
    Admin = 2,

    /// <summary>
    /// Role claim of an ACE user with the operator (user editor) right: it holds the roles it
    /// includes below.
    /// </summary>
    Operator = 4 | Viewer | FullUser | Organizer | OrganizerWithBlacklist | Visitor,

    /// <summary>
    /// Roles that the [IxdalinAuthorize] attributes ask for; a user holds one when the role claim
    /// (ACSAdministrator or Operator) includes it.
    /// </summary>
    Administrator = 8,
    Viewer = 16,
    System = 32,
    FullUser = 64,
    Organizer = 128,
    OrganizerWithBlacklist = 256,
    Visitor = 512,
    Custodian = 1024,

    /// <summary>
    /// Role claim of an ACE user with the administrator right: it holds every role.
    /// </summary>
    ACSAdministrator = Admin | Administrator | Viewer | System | FullUser | Organizer | OrganizerWithBlacklist | Visitor | Custodian
}
