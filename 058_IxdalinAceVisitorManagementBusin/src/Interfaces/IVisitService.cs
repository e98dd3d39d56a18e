/*
 * Declares the operations a visit service must offer: listing and reading visits, editing,
 * deleting, approving and blacklisting them, assigning and removing cards, and exchanging visitor
 * data with ACE. Most members are asynchronous and return a ResultModel, either bare or carrying a
 * payload. Most changing operations take the acting user's ID as a string, while ToBlacklistAsync
 * takes a Person instead. The export and the host-email check are the only synchronous members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface IVisitService
    {
        /// <summary>
        /// This overload selects visits by a filter object and a page size and returns a VisitList,
        /// while the next overload takes explicit visit IDs and returns short forms.
        /// </summary>
        Task<ResultModel<VisitList>> GetListAsync(FilterControlVisit filter, int pageSize);

        Task<ResultModel<List<VisitShort>>> GetListAsync(List<Guid> visitIds);

        Task<ResultModel> BulkDeleteAsync(List<Guid> visitIds, string userID);

        Task<ResultModel<VisitFull>> GetAsync(Guid visitId);

        Task<ResultModel<VisitFull>> GetNextVisitAsync(AceVisitor aceVisitor);

        /// <summary>
        /// Unlike the Guid overload, this lookup is keyed by an ACE visitor ID string and a card
        /// string, and it yields the short visit form rather than the full one.
        /// </summary>
        Task<ResultModel<VisitShort>> GetAsync(string aceVisitorID, string card);

        /// <summary>
        /// The field-access dictionary, keyed by string, is passed alongside the edit; ExportVisits
        /// takes the same kind of map.
        /// </summary>
        Task<ResultModel<Guid>> EditAsync(VisitEditFromACE visit, string userID, Dictionary<string, ConfigurationSystemByGroup> fieldAccess);

        Task<ResultModel<List<VisitShort>>> GetByVisitorAsync(FilterControlPrevious filter);

        Task<ResultModel<VisitShort>> ApproveDenyAsync(Guid visitId, bool isApprove, string userID);

        Task<ResultModel> DeleteAsync(Guid visitId, string userID);

        Task<ResultModel<VisitorDelete>> DeleteVisitorAsync(Guid visitorId, string userID);

        Task<ResultSyncDataFromACE> SyncDataFromACEAsync(List<AceUpdateVisitor> data);

        /// <summary>
        /// Cards are grouped in a dictionary whose key is a nullable Guid, so one group may sit
        /// under a null key.
        /// </summary>
        Task<ResultModel> CreateVisitFromACEAsync(List<AceVisitor> visitors, Dictionary<Guid?, List<AceUpdateVisitor>> cards);

        /// <summary>
        /// skipVisitId is nullable, so a caller can name one visit to leave out or pass null to
        /// exclude none.
        /// </summary>
        Task<ResultModel<List<VisitShort>>> DeassignmentCardsAsync(IList<VisitCard> numbers, Guid? skipVisitId, string userID);

        Task<ResultModel<VisitShort>> AssignmentCardsAsync(Guid visitId, string aceVisitorID, IList<CardInfo> cards, string userID);

        Task<ResultModel<VisitShort>> AssignmentTempCardsAsync(Guid visitId, IList<CardInfo> cards, string userID);

        Task<ResultModel<VisitShort>> ReAssignmentCardsAsync(Guid visitId, IList<CardInfo> cards, string userID);

        Task<ResultModel<VisitShort>> ToBlacklistAsync(Guid visitId, string reason, Person user);

        Task<ResultModel> SaveACELockoutAsync(Guid visitorID, string aceLockoutID);

        Task<ResultModel> SaveACEUpdateDateAsync(string aceVisitorID, string aceUpdateDate);

        Task<ResultModel<VisitShort>> RemoveBlacklistAsync(Guid visitId, bool isExempt, string userID);

        Task<ResultModel> HideInfoMessage(Guid visitId, int infoMessageTypeID, string userID);

        Task<ResultModel<VisitorShort>> GetVisitorAceIdAsync(string uniqueId, Guid? visitID);

        Task<ResultModel<VisitFull>> GetVisitorAsync(AceVisitor aceVisitor);

        Task<ResultModel<DuplicateVisit>> CheckDuplicatesAsync(VisitEdit model);

        Task<ResultModel<DashboardSummary>> DashboardAsync(int buildingCapacity);

        Task<ResultModel<IList<string>>> GetVisitorTitlesAsync();

        Task<ResultModel<Guid?>> CheckSignedLegalDocumentAsync(string uniqueID, Guid legalDocumentID);

        Task<ResultModel<List<AceVisitor>>> GetVisitorsAsync(string search, string uniqueID, int fetch);

        Task<ResultModel<VisitShort>> SetCheckInWithoutCard(Guid visitId, string userID);

        Task<ResultModel> RemoveTempCards(Guid visitId, string userID);

        /// <summary>
        /// Returns a Stream directly instead of a Task, and takes culture, a date template, a
        /// browser offset, a resources type and a cancellation token to shape the output.
        /// </summary>
        Stream ExportVisits(FilterControlVisit filter, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, string dateTimeTemplate, CultureInfo cultureInfo, int browserOffset, Type resourcesType, ExportEnum exportType, CancellationToken cancellationToken);

        /// <summary>
        /// Compares the visit as it was, in full form, with the updated short form and yields only
        /// a yes-or-no answer.
        /// </summary>
        bool ShouldSendEmailToHostAboutCheckin(VisitFull oldVisit, VisitShort newVisit);

        Task<ResultModel<List<VisitShort>>> GetCardOverdueAsync();
    }
}
