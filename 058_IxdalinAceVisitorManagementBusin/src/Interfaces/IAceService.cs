using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Caching.Memory;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Operations on visitors, cards, companies and persons in the access control system; most take
    /// the acting person ID for the operation.
    /// </summary>
    public interface IAceService
    {
        /// <summary>
        /// Gets information about connected user to ACE API
        /// </summary>
        /// <param name="logoName">Logo name</param>
        /// <returns>Info about ACE user</returns>
        Task<ResultModel<AceUser>> GetUserInfoAsync(string logoName);

        /// <summary>
        /// Gets all visitor's classes
        /// </summary>
        /// <returns>Visitor's classes</returns>
        Task<ResultModel<IList<VisitorClass>>> GetVisitorClassesAsync();

        /// <summary>
        /// Gets a list of persons that match the specified criteria
        /// </summary>
        /// <param name="search">Value used to search</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>List of persons</returns>
        Task<ResultModel<IList<Person>>> GetPersonsAsync(string search, string acePersonID = "");

        /// <summary>
        /// Saves a visit in ACE
        /// </summary>
        /// <param name="visit">Visit</param>
        /// <param name="wasAssignmentCards">Was assignment cards</param>
        /// <param name="isSaveVisit">Whether to keep visit</param>
        /// <param name="fieldAccess">Configuration of system parameters that regulate the priority of fields</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Result of visit saving</returns>
        Task<ResultModel<VisitEditFromACE>> SaveVisitAsync(VisitEdit visit, bool wasAssignmentCards, bool isSaveVisit, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, string acePersonID);

        /// <summary>
        /// Gets companies
        /// </summary>
        /// <returns>Companies</returns>
        Task<ResultModel<IList<Company>>> GetCompaniesAsync();

        /// <summary>
        /// Adds company if not exist in ACE
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <param name="companyID">Company ID</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Newly added company with his ACE ID</returns>
        Task<ResultModel<Company>> SaveCompanyAsync(string companyName, string companyID, string acePersonID);

        /// <summary>
        /// Gets free card
        /// </summary>
        /// <param name="offset">Lines to skip</param>
        /// <param name="fetch">Max lines to fetch</param>
        /// <param name="search">Criteria for searching by card number</param>
        /// <returns>Free cards</returns>
        Task<ResultModel<IList<VisitCard>>> GetFreeCardsAsync(int offset = 0, int fetch = 10, string search = null);

        /// <summary>
        /// Checks if card number is free
        /// </summary>
        /// <param name="number">Card number</param>
        /// <returns>Checking result</returns>
        Task<ResultModel<CardInfo>> CheckFreeCardAsync(VisitCard number);

        /// <summary>
        /// Deassignment cards
        /// </summary>
        /// <param name="numbers">Cards numbers</param>
        /// <param name="skipVisitorID">Not to deassign cards when visit (visitor) with the specified id</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>IDs of unnecessary temporary cards</returns>
        Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<VisitCard> numbers, string skipVisitorID, string acePersonID);

        /// <summary>
        /// Removes temporary cards
        /// </summary>
        /// <param name="numbers">Cards numbers</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>IDs of removed cards</returns>
        Task<ResultModel<List<string>>> RemoveTempCardsAsync(IList<VisitCard> numbers, string acePersonID);

        /// <summary>
        /// Assignment cards
        /// </summary>
        /// <param name="visitorID">Visitor ID</param>
        /// <param name="numbers">Cards numbers</param>
        /// <param name="defaultVisitDuration">Default visit duration parameters from system settings</param>
        /// <param name="acePersonID">ACE person ID</param>
        Task<ResultModel<IList<CardInfo>>> AssignmentCardsAsync(string visitorID, IList<VisitCard> numbers, ConfigurationSystemByGroup defaultVisitDuration, string acePersonID);

        /// <summary>
        /// Deassignment card and assignment it again
        /// </summary>
        /// <param name="visitorID">Visitor ID</param>
        /// <param name="numbers">Cards numbers</param>
        /// <param name="oldCards">Earlier cards to deassignment</param>
        /// <param name="oldTempCards">Earlier temporary cards to deassignment</param>
        /// <param name="defaultVisitDuration">Default visit duration parameters from system settings</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Info about assigned cards</returns>
        Task<ResultModel<IList<CardInfo>>> ReAssignmentCardsAsync(string visitorID, IList<VisitCard> numbers, IList<VisitCard> oldCards, IList<VisitCard> oldTempCards, ConfigurationSystemByGroup defaultVisitDuration, string acePersonID);

        /// <summary>
        /// Checks and deletes visitor by date retention
        /// </summary>
        /// <param name="visitor">List of visitor</param>
        /// <param name="date">The date to be checked</param>
        /// <param name="acePersonID">User login</param>
        /// <returns>List of deleted visitors</returns>
        Task<ResultModel<IList<string>>> CheckAndDeleteDataRetentionAsync(IList<string> visitor, DateTime date, string acePersonID);

        /// <summary>
        /// Blacklists visitor
        /// </summary>
        /// <param name="visit">Visit</param>
        /// <param name="reason">Reason for blacklisting</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Blacklisting result</returns>
        Task<ResultModel<string>> ToBlacklistAsync(VisitShort visit, string reason, string acePersonID);

        /// <summary>
        /// Removes visitor from blacklist
        /// </summary>
        /// <param name="visit">Visit</param>
        /// <param name="isExempt">Whether to unblock for a time, otherwise unblock</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Removing visitor from blacklist result</returns>
        Task<ResultModel> RemoveBlacklistAsync(VisitShort visit, bool isExempt, string acePersonID);

        /// <summary>
        /// Gets visitors
        /// </summary>
        /// <param name="search">Search query</param>
        /// <param name="fetch">Top records specified for selection</param>
        /// <returns>Visitors</returns>
        Task<ResultModel<List<AceVisitor>>> GetVisitorsAsync(string search, int fetch);

        /// <summary>
        /// Gets visitor
        /// </summary>
        /// <param name="aceVisitorID">Visitor ID</param>
        /// <returns>Visitor</returns>
        Task<ResultModel<AceVisitor>> GetVisitorAsync(string aceVisitorID);

        /// <summary>
        /// Gets visitors
        /// </summary>
        /// <param name="aceVisitorID">Visitor ID</param>
        /// <returns>Visitors</returns>
        Task<List<AceVisitor>> GetVisitorsAsync(List<string> aceVisitorID);

        /// <summary>
        /// Deletes visitor
        /// </summary>
        /// <param name="visitor">Visit</param>
        /// <param name="acePersonID">ACE person ID</param>
        /// <returns>Deleting result</returns>
        Task<ResultModel> DeleteVisitorAsync(VisitorDelete visitor, string acePersonID);

        /// <summary>
        /// Check whether Mobile Access state is 'licensed' (1) or 'trial' (2)
        /// </summary>
        /// <returns>True - if 'licensed' or 'trial'</returns>
        ResultModel LicenseVerification();

        /// <summary>
        /// Gets memory cache
        /// </summary>
        IMemoryCache Cache { get; }

        /// <summary>
        /// Gets license cards
        /// </summary>
        /// <returns>Result operation</returns>
        ResultModel<string> GetLicenseMobileCards();

        /// <summary>
        /// Gets active visits (include confirm mobile cards)
        /// </summary>
        /// <param name="lastCheckTime">Date last check</param>
        /// <returns>Active visits</returns>
        Task<ResultModel<List<AceUpdateVisitor>>> GetActiveVisitsAsync(DateTime lastCheckTime);

        /// <summary>
        /// Gets date updated visitor from ACE
        /// </summary>
        /// <param name="aceVisitorID">ACE Visitor ID</param>
        /// <returns>Date update</returns>
        Task<ResultModel<string>> GetVisitorDateUpdateAsync(string aceVisitorID);

        /// <summary>
        /// Create mobile card in ACE
        /// </summary>
        /// <param name="aceVisitorID">ACE Visitor ID</param>
        /// <param name="acePersonID">ACE Person ID</param>
        /// <param name="isApproved">Is Approved by Host</param>
        /// <param name="defaultVisitDuration">Default visit duration parameters from system settings</param>
        /// <returns>Create result</returns>
        Task<ResultModel<CardInfo>> CreateCardMobile(string aceVisitorID, string acePersonID, bool isApproved, ConfigurationSystemByGroup defaultVisitDuration);

        /// <summary>
        /// Remove mobile card in ACE
        /// </summary>
        /// <param name="aceCardID">Ace card ID</param>
        /// <returns>Remove result</returns>
        Task<ResultModel> RemoveCardMobile(string aceCardID);
    }
}
