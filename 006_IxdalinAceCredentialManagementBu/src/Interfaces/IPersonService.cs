using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using System;
using System.Globalization;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Manages stored persons, their cards, blocklisting and export, keeping data in step with ACE
    /// and mobile access.
    /// </summary>
    public interface IPersonService
    {
        /// <summary>
        /// Get list of persons by filter
        /// </summary>
        Task<ResultModel<PersonList>> GetListAsync(FilterControlPerson filter, int pageSize);
        
        /// <summary>
        /// Get list of persons
        /// </summary>
        Task<ResultModel<List<PersonShort>>> GetListAsync(List<Guid> personIds);
        
        /// <summary>
        /// Get full information about user
        /// </summary>
        Task<ResultModel<PersonFull>> GetAsync(Guid personId);
        
        /// <summary>
        /// Save person information and synchronized information between ACE and MobileAccess
        /// </summary>
        Task<ResultModel<Guid>> EditAsync(PersonEditFromACE data, string userID, Dictionary<string, ConfigurationSystemByGroup> fieldAccess);
        
        /// <summary>
        /// Save updated date from ACE into MobileAccess
        /// </summary>
        Task<ResultModel> SaveACEUpdateDateAsync(string acePersonID, string aceUpdateDate);
        
        /// <summary>
        /// Deassign cards by numbers
        /// </summary>
        Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<PersonCard> numbers, Guid? skipPersonId, string userID);
        
        /// <summary>
        /// Delete users in ACE and MobileAccess
        /// </summary>
        Task<ResultModel> BulkDeleteAsync(List<Guid> personIds, string userID);
        
        /// <summary>
        /// Reassigned user access credentials
        /// </summary>
        Task<ResultModel<PersonShort>> ReAssignmentCardsAsync(Guid personId, ReassignCardsResult aceReassignCardsResult, string userID);
        
        /// <summary>
        /// Get user info by card number
        /// </summary>
        Task<ResultModel<PersonShort>> GetAsync(string acePersonID, string card);
        
        /// <summary>
        /// Assignment user access credentials
        /// </summary>
        Task<ResultModel<PersonShort>> AssignmentCardsAsync(Guid personId, string acePersonID, IList<CardInfo> cards, string userID);
        
        /// <summary>
        /// Get list titles
        /// </summary>
        Task<ResultModel<IList<string>>> GetTitlesAsync();
        
        /// <summary>
        /// Delete user
        /// </summary>
        Task<ResultModel> DeleteAsync(Guid personId, string userID);
        
        /// <summary>
        /// Add user to blacklist (lockouts)
        /// </summary>
        Task<ResultModel<PersonShort>> ToBlacklistAsync(Guid personId, string reason, AcePersonShort user);

        /// <summary>
        /// Remove user from blacklist (lockouts)
        /// </summary>
        Task<ResultModel<PersonShort>> RemoveBlacklistAsync(Guid personId, string userID);

        /// <summary>
        /// Save lockoutID info 
        /// </summary>
        Task<ResultModel> SaveACELockoutAsync(Guid personID, string aceLockoutID);

        /// <summary>
        /// Export Persons infomartion
        /// </summary>
        Stream ExportPersons(FilterControlPerson filter, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, Tuple<string, string> dateTimeTemplates, CultureInfo cultureInfo, int browserOffset, Type resourcesType, ExportEnum exportType, CancellationToken cancellationToken);
    }
}
