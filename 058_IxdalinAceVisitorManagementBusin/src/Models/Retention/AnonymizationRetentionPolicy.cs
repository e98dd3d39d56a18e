/*
 * Applies retention rules to visit data held in a shared VMContext: it anonymizes visitors whose
 * visits all lie before a cutoff, later hard-deletes visits and visitors past a cutoff, and
 * deletes cards that are no longer linked to anything recent. Each public method computes its
 * cutoff as UTC now minus the given number of days, logs and swallows any exception, and returns a
 * count. ClearDataAsync narrows candidates in stages, asks the ACE service which visitors may be
 * cleared, and then calls Anonymization. Anonymization stamps DeletedDate, so DeleteDataAsync
 * removes those rows only once that stamp is itself older than its own cutoff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Retention
{
    public class AnonymizationRetentionPolicy : IRetentionPolicy
    {
        protected readonly ILogger<AnonymizationRetentionPolicy> Logger;
        private readonly VMContext dbContext;
        private readonly IAceService AceService;

        public AnonymizationRetentionPolicy(ILogger<AnonymizationRetentionPolicy> logger,
            VMContext db,
            IAceService aceService
            )

        {
            Logger = logger;
            AceService = aceService;
            dbContext = db;
        }

        /// <summary>
        /// Clears sensitive data for candidates
        /// </summary>
        public async Task<int> ClearDataAsync(int retentionPeriodDays)
        {
            // clear data only expired visits
            int numberOfClearData = 0;

            // Any exception is logged and swallowed. numberOfClearData is assigned only after
            // Anonymization completes, so a failure at any stage returns 0.
            try
            {
                //Get data for cleaning: data to clean the visitor - Including visitors whose visit has expired. - Cleanup period is indicated in the main retention setting
                DateTime date_RetentionPeriod = DateTime.UtcNow.AddDays(-retentionPeriodDays);

                // get all visit older then the given time and not cleared
                var cleanupCandidates = await dbContext.Visits
                    .Where(v => v.WasAppliedRetentionPolicy == false &&
                        (
                            (
                                v.IsDelete &&
                                v.UpdateDate < date_RetentionPeriod
                            ) || (
                                // apply only if visit is done thus it's possible to check when the visit has ended
                                v.UpdateDate < date_RetentionPeriod &&
                                // finished/expired meetings
                                (
                                    !v.Departure.HasValue ||
                                    v.Departure < date_RetentionPeriod
                                ) && (
                                    !v.ExpDeparture.HasValue ||
                                    v.ExpDeparture < date_RetentionPeriod
                                ) && (
                                    !v.ExpArrival.HasValue ||
                                    v.ExpArrival < date_RetentionPeriod
                                ) && (
                                    !v.Arrival.HasValue ||
                                    v.Arrival < date_RetentionPeriod
                                )
                            )
                        )
                    ).Select(v => new
                    {
                        VisitID = v.VisitID,
                        VisitorID = v.VisitorID,
                        ACEVisitorID = v.Visitor.ACEVisitorID
                    })
                    .Distinct()
                    .ToListAsync();

                // Caps one run at 200 visitors. There is no ordering, so the code does not fix
                // which 200 are taken; visitors left out stay unflagged and can be picked up by
                // later calls.
                var visitorIDs_ToRemove = cleanupCandidates.Select(v => v.VisitorID).Distinct().Take(200).ToList();
                // Spans every candidate visit, not only those of the 200 capped visitors. It is
                // used below to spot a visitor's visits that did not qualify.
                var visitIDs = cleanupCandidates.Select(v => v.VisitID).Distinct().ToList();

                // the further part is required not to anonymize data if visitor has another visit that doesn't meet the condition
                var foundRestVisitByVisitor = (await dbContext.Visits
                    .Where(v => visitorIDs_ToRemove.Contains(v.VisitorID) && v.WasAppliedRetentionPolicy == false)
                    .Select(v => new { v.VisitorID, v.VisitID })
                    .ToListAsync())
                    .Where(v => visitIDs.Contains(v.VisitID) == false)
                    .Select(v => v.VisitorID).Distinct().ToList();

                // Keeps only candidates of capped visitors that have no unprocessed visit outside
                // visitIDs. For example, visitor A has visit 1, which qualifies, and visit 2,
                // expected to depart tomorrow. Visit 2 is not in visitIDs, so A appears in
                // foundRestVisitByVisitor and none of A's data is touched. The Contains filter
                // above runs in the database; the visitIDs check runs in memory after ToListAsync.
                var cleanupFinalList = cleanupCandidates
                    .Where(v => foundRestVisitByVisitor.Contains(v.VisitorID) == false && visitorIDs_ToRemove.Contains(v.VisitorID))
                    .ToList();

                if (cleanupFinalList.Count > 0)
                {
                    // The distinct ACE IDs, the cutoff and the "system worker" label are passed to
                    // the ACE service. Only visitors that the service returns in Model are
                    // anonymized locally.
                    Logger.LogTrace($"Found {cleanupFinalList.Count} candidates for cleaning");

                    // get visitors, that can be cleared from AMS/BIS
                    var visitorACEs = await AceService.CheckAndDeleteDataRetentionAsync(cleanupFinalList.Select(v => v.ACEVisitorID).Distinct().ToList(), date_RetentionPeriod, "system worker");

                    // On a non-success result nothing is changed and 0 is returned. The visits
                    // keep WasAppliedRetentionPolicy false, so they qualify again on the next
                    // call.
                    if (visitorACEs.ResultCode == ResultCode.Success)
                    {
                        Logger.LogTrace($"Found {visitorACEs.Model.Count} visitors to clean from AMS/BIS");

                        // Maps the ACE IDs back to local VisitorIDs. A local visitor whose ACE ID
                        // is missing from Model is skipped in this run.
                        List<Guid> visitorIDs = cleanupFinalList.Where(vv => visitorACEs.Model.Contains(vv.ACEVisitorID)).Select(v => v.VisitorID).Distinct().ToList();

                        if (visitorIDs.Any())
                        {
                            // The result counts visits that were rewritten, not visitors.
                            numberOfClearData = await Anonymization(visitorIDs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }

            return numberOfClearData;

        }

        /// <summary>
        /// Clear sensitive data such as name, surname etc that was obtained during the visit
        /// </summary>
        /// <param name="visitorIDs">list of candidates for remove</param>
        private async Task<int> Anonymization(List<Guid> visitorIDs)
        {
            // Incremented once per loaded visit, so a visitor with three visits adds 3.
            int numberOfClearData = 0;

            string anonymizationValue = "****";

            // Loads every visit of the given visitors, with no filter on
            // WasAppliedRetentionPolicy. Visitor is included because its fields are overwritten
            // below. When a visitor has several visits, each visit refers to the same tracked
            // Visitor, so the same fields are simply rewritten again.
            var visitsToClean = await dbContext.Visits.Include(v => v.Visitor)
                .Where(v => visitorIDs.Contains(v.VisitorID))
                .ToListAsync();

            foreach (var visit in visitsToClean)
            {
                Logger.LogTrace($"Cleaning visitID: {visit.VisitID}");

                // This flag removes the visit from future ClearDataAsync queries and makes it
                // eligible for DeleteDataAsync.
                visit.WasAppliedRetentionPolicy = true;

                // DeletedDate is set only when it is absent, so an earlier deletion date is kept
                // and continues to drive DeleteDataAsync timing.
                if (!visit.Visitor.DeletedDate.HasValue)
                    visit.Visitor.DeletedDate = DateTimeOffset.UtcNow;

                if (!visit.DeletedDate.HasValue)
                    visit.DeletedDate = DateTimeOffset.UtcNow;

                // LastName is masked unconditionally. The string fields below are masked only when
                // non-empty, so null or empty values stay as they were.
                visit.Visitor.LastName = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.FirstName))
                    visit.Visitor.FirstName = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.Patronymic))
                    visit.Visitor.Patronymic = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.MaidenName))
                    visit.Visitor.MaidenName = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.StreetHouseNo))
                    visit.Visitor.StreetHouseNo = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.ZipCode))
                    visit.Visitor.ZipCode = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.City))
                    visit.Visitor.City = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.Country))
                    visit.Visitor.Country = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.Nationality))
                    visit.Visitor.Nationality = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.PhoneMobile))
                    visit.Visitor.PhoneMobile = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.Email))
                    visit.Visitor.Email = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.CarLicenceNumber))
                    visit.Visitor.CarLicenceNumber = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.DocumentNumber))
                    visit.Visitor.DocumentNumber = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.Title))
                    visit.Visitor.Title = anonymizationValue;

                if (!string.IsNullOrEmpty(visit.Visitor.CompanyName))
                    visit.Visitor.CompanyName = anonymizationValue;

                // GenderID is cleared unconditionally. The photo, document dates and birth date
                // below are nulled only when they hold a value.
                visit.Visitor.GenderID = null;
                if (visit.Visitor.PhotoID != null)
                    visit.Visitor.PhotoID = null;

                if (visit.Visitor.DocumentDateOfIssue != null)
                    visit.Visitor.DocumentDateOfIssue = null;

                if (visit.Visitor.DocumentDateOfExpiry != null)
                    visit.Visitor.DocumentDateOfExpiry = null;

                if (visit.Visitor.DateOfBirth != null)
                    visit.Visitor.DateOfBirth = null;

                numberOfClearData++;
            }

            // remove attached documents
            foreach (var visitor in visitsToClean.GroupBy(g => g.VisitorID))
                dbContext.VisitorFiles.RemoveRange(dbContext.VisitorFiles.Where(vv => vv.VisitorID == visitor.Key));

            // A single save persists the field changes, the flags and the VisitorFiles removals
            // together. Nothing is written before this point, so an exception earlier leaves the
            // database unchanged. Each RemoveRange above enumerates its query and loads that
            // visitor's files first.
            await dbContext.SaveChangesAsync();

            return numberOfClearData;
        }

        /// <summary>
        /// Delete all data related to visitor
        /// </summary>
        public async Task<int> DeleteDataAsync(int retentionPeriodDays)
        {            
            int numberOfClearData = 0;

            try
            {
                // Same cutoff rule as ClearDataAsync, but here it is compared against DeletedDate
                // rather than visit times.
                DateTime date_RetentionPeriod = DateTime.UtcNow.AddDays(-retentionPeriodDays);

                // Matches visits that are soft-deleted or anonymized and whose DeletedDate is
                // before the cutoff. A null DeletedDate never compares as less, so such visits
                // stay. Cards are included so that their rows can be removed in the same save.
                var visitsToRemove = await dbContext.Visits
                    .Include(v => v.VisitCards)
                    .Include(v => v.TempCards)
                    .Where(v => (v.IsDelete || v.WasAppliedRetentionPolicy) && v.DeletedDate < date_RetentionPeriod)
                    .ToListAsync();

                Logger.LogTrace($"Found visits: {visitsToRemove.Count}");
                // Counts are added as soon as rows are found, before saving. A save that throws
                // still leaves them in the returned total.
                numberOfClearData += visitsToRemove.Count;

                if(visitsToRemove.Count > 0)
                {
                    dbContext.TempCards.RemoveRange(visitsToRemove.SelectMany(vv => vv.TempCards));
                    dbContext.VisitCards.RemoveRange(visitsToRemove.SelectMany(vv => vv.VisitCards));
                    dbContext.Visits.RemoveRange(visitsToRemove);
                    // Visits are saved in their own call before visitors are queried. A failure in
                    // the visitor step does not undo the visit deletions.
                    await dbContext.SaveChangesAsync();

                }

                // Visitors are selected only by DeletedDate, which Anonymization sets. Their files
                // are included and removed with them.
                var visitorsToRemove = await dbContext.Visitors
                    .Include(v => v.VisitorFiles)
                    .Where(v => v.DeletedDate.HasValue && v.DeletedDate < date_RetentionPeriod)
                    .ToListAsync();

                // The returned total is the visits found plus the visitors found.
                numberOfClearData += visitorsToRemove.Count;
                if (visitorsToRemove.Count > 0)
                {
                    dbContext.VisitorFiles.RemoveRange(visitorsToRemove.SelectMany(vv => vv.VisitorFiles));
                    dbContext.Visitors.RemoveRange(visitorsToRemove);
                    await dbContext.SaveChangesAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }

            return numberOfClearData;
        }

        /// <summary>
        /// Deletes cards that have no temp card and no visit-card link that is either active or
        /// created after the cutoff. A card with no links at all qualifies, because Any on an empty
        /// collection is false. For example, with a 30-day period, a card whose only link is
        /// inactive and 40 days old is removed together with that link.
        /// </summary>
        public async Task<int> DeleteCardAsync(int retentionPeriodDays)
        {
            int numberOfClearData = 0;

            try
            {
                DateTime date_RetentionPeriod = DateTime.UtcNow.AddDays(-retentionPeriodDays);

                var dataToRemove = await dbContext.Cards
                    .Include(vc => vc.VisitCards)
                    .Include(vc => vc.TempCards)
                    .Where(c => !c.VisitCards.Any(vc => vc.IsActive || vc.CreationDate > date_RetentionPeriod)
                        && !c.TempCards.Any())
                    .ToListAsync();

                Logger.LogTrace($"Found cards: {dataToRemove.Count}");
                // The card count is added before saving, so a failed save still reports the cards
                // that were found.
                numberOfClearData += dataToRemove.Count;

                if (dataToRemove.Count > 0)
                {
                    dbContext.TempCards.RemoveRange(dataToRemove.SelectMany(vv => vv.TempCards));
                    dbContext.VisitCards.RemoveRange(dataToRemove.SelectMany(vv => vv.VisitCards));
                    dbContext.Cards.RemoveRange(dataToRemove);
                    await dbContext.SaveChangesAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }

            return numberOfClearData;
        }

    }
}
