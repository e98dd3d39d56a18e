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
    Operator = 4
}
