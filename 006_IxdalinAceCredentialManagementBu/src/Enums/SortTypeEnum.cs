namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

/// <summary>
/// Describes type of sorting
/// </summary>
public enum SortTypeEnum
{
    /// <summary>
    /// Names the direction of a date ordering.
    /// </summary>
    Latest,
    Oldest
}
