namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

/// <summary>
/// Describes backend
/// </summary>
public enum MobileAccessBackendEnum
{
    /// <summary>
    /// Ixdalin
    /// </summary>
    Ixdalin = 0x1,
    Gallagher = 0x2
}
