using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;

/// <summary>
/// LastUpdated is compared to find companies changed since the last sync.
/// </summary>
public class Company
{
    /// <summary>
    /// Company identifier
    /// </summary>
    public string CompanyID { get; set; }

    /// <summary>
    /// Company name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Company number
    /// </summary>
    public string CompanyNO { get; set; }

    /// <summary>
    /// Time mark of the last update. Used when latest changes need to be determined.
    /// </summary>
    public DateTime LastUpdated { get; set; }
}
