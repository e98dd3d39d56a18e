namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;

/// <summary>
/// Short model of a person. 
/// Could be used in a list to reduce the amount of retrieved data .
/// </summary>
public class AcePersonShort
{
    /// <summary>
    /// ACE person ID
    /// </summary>
    public string ACEPersonID { get; set; }

    /// <summary>
    /// Person first name
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Person last name
    /// </summary>
    public string LastName { get; set; }
}
