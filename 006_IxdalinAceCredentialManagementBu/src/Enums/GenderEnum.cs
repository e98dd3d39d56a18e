namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

/// <summary>
/// Describes gender
/// </summary>
public enum GenderEnum
{
    /// <summary>
    /// Male
    /// </summary>
    Male = 0x1,

    /// <summary>
    /// Female
    /// </summary>
    Female = 0x2
}
