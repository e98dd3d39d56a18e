using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Models;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;

/// <summary>
/// Wraps the ACE person, card, company, authorization and lockout operations; each call returns its
/// outcome in a ResultModel.
/// </summary>
public interface IAceService
{
    /// <summary>
    /// Get information about current ACE user
    /// </summary>
    Task<ResultModel<AceUser>> GetUserInfoAsync(string logoName);

    /// <summary>
    /// Get list of Persons
    /// </summary>
    Task<ResultModel<IList<AcePersonShort>>> GetPersonsAsync(string search);
    
    /// <summary>
    /// Get person by ID
    /// </summary>
    Task<ResultModel<AceFullPerson>> GetFullPersonAsync(string acePersonId);

    /// <summary>
    /// Save Person information
    /// </summary>
    Task<ResultModel<PersonEditFromACE>> SavePersonAsync(PersonEdit person, List<AceAuthorization> previouslyAuthorizations, Dictionary<string, ConfigurationSystemByGroup> fieldAccess,string acePersonID);

    /// <summary>
    /// Get list of Companies
    /// </summary>
    Task<ResultModel<IList<Models.AceSDK.Company>>> GetCompaniesAsync();
    
    /// <summary>
    /// Check free card by card number
    /// </summary>
    Task<ResultModel<CardInfo>> CheckFreeCardAsync(PersonCard number);
    
    /// <summary>
    /// Deassign cards by numbers
    /// </summary>
    Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<PersonCard> numbers, string skipPersonID, string acePersonID);
    
    /// <summary>
    /// Assign new cards to user
    /// </summary>
    Task<ResultModel<IList<CardInfo>>> AssignmentCardsAsync(string personID, IList<PersonCard> numbers, string aceUserID);
    
    /// <summary>
    /// Reassigned cards
    /// </summary>
    Task<ResultModel<ReassignCardsResult>> ReAssignmentCardsAsync(string personID, IList<PersonCard> currentCards, IList<PersonCard> oldCards, string acePersonID);
    
    /// <summary>
    /// Add cards by IDs
    /// </summary>
    Task<ResultModel<IList<CardInfo>>> AddCardsAsync(IList<string> numbers, string acePersonID);

    /// <summary>
    /// Checks the given persons against the date and deletes those that fall under data retention;
    /// returns the affected IDs.
    /// </summary>
    Task<ResultModel<IList<string>>> CheckAndDeleteDataRetentionAsync(IList<string> persons, DateTime date, string acePersonID);
    
    /// <summary>
    /// Check license
    /// </summary>
    ResultModel LicenseVerification();
    
    /// <summary>
    /// Get person's changed user data from ACE
    /// </summary>
    Task<ResultModel<string>> GetPersonDateUpdateAsync(string acePersonID);
    
    /// <summary>
    /// Create card for Cardholder
    /// </summary>
    Task<ResultModel<CardInfo>> CreateCardMobile(string acePersonID, string aceUserID);

    /// <summary>
    /// Remove card for Cardholder
    /// </summary>
    Task<ResultModel> RemoveCardMobile(string aceCardID);

    /// <summary>
    /// Delete user from ACE
    /// </summary>
    Task<ResultModel> DeletePersonAsync(string acePersonID, string aceUserID);

    /// <summary>
    /// Add user to blacklist (lockouts)
    /// </summary>
    Task<ResultModel<string>> ToBlacklistAsync(PersonShort person, string reason, string acePersonID);

    /// <summary>
    /// Remove user from blacklist (lockouts)
    /// </summary>
    Task<ResultModel> RemoveBlacklistAsync(PersonShort person, string aceUserId, string lockoutId);

    /// <summary>
    /// Get personClasses
    /// </summary>
    Task<ResultModel<IList<PersonClass>>> GetPersClassesAsync();

    /// <summary>
    /// Gets the list of Authorization in ACE.
    /// </summary>
    Task<ResultModel<List<AceAuthorization>>> GetAuthorizationsAsync();

    /// <summary>
    /// Gets a list of users by date change
    /// </summary>
    Task<ResultModel<List<string>>> GetChangedPersonIdsAsync(DateTime lastSyncTime);
}
