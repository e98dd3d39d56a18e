/*
 * Persists visitor and visit state through the shared dbContext with Entity Framework: ACE lockout
 * IDs and update dates on visitors, blacklisting, exempting or un-blacklisting visits, dismissing
 * info flags on a visit, and listing a visitor's visits. Most methods load one tracked entity and
 * return a failure with IsNotFound set when it is missing. Otherwise they change fields, call
 * SaveChangesAsync, and the visit operations re-query through ToVisitShort so the caller gets a
 * projection of the saved state. Exceptions are logged and returned as GeneralException failure
 * results rather than rethrown.
 */
using System.Security.Cryptography;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        private static readonly Random random = new Random();


        /// <summary>
        /// Stores the ACE lockout ID on the visitor whose local VisitorID matches, so passing null
        /// clears it. A missing visitor is logged at information level, not as an error.
        /// </summary>
        public async Task<ResultModel> SaveACELockoutAsync(Guid visitorID, string aceLockoutID)
        {
            try
            {
                var data = await dbContext.Visitors.Where(v => v.VisitorID == visitorID).FirstOrDefaultAsync();

                if (data == null)
                {
                    var errorMessage = $"Visitor {visitorID} not found";
                    Logger.LogInformation(errorMessage);
                    var result = ResultModel.FailureResult(ErrorCode.GeneralException, errorMessage);
                    result.IsNotFound = true;
                    return result;
                }

                data.ACELockoutID = aceLockoutID;
                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        /// <summary>
        /// Finds the visitor by its ACE-side ID rather than the local Guid and stores the date
        /// string exactly as given, without parsing it. If several visitors share that ID, only the
        /// first one returned is updated.
        /// </summary>
        public async Task<ResultModel> SaveACEUpdateDateAsync(string aceVisitorID, string aceUpdateDate)
        {
            try
            {
                var data = await dbContext.Visitors.Where(v => v.ACEVisitorID == aceVisitorID).FirstOrDefaultAsync();

                if (data == null)
                {
                    var errorMessage = $"Visitor " + aceVisitorID + " not found";
                    Logger.LogInformation(errorMessage);
                    var result = ResultModel.FailureResult(ErrorCode.GeneralException, errorMessage);
                    result.IsNotFound = true;
                    return result;
                }

                data.ACEUpdateDate = aceUpdateDate;
                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        /// <summary>
        /// Blacklists the visit's visitor and records the reason on the visit itself.
        /// </summary>
        public async Task<ResultModel<VisitShort>> ToBlacklistAsync(Guid visitId, string reason, Person user)
        {
            try
            {
                var data = await dbContext.Visits.Include(v => v.Visitor).Where(v => v.VisitID == visitId).FirstOrDefaultAsync();

                if (data == null)
                {
                    var errorMessage = $"Visit {visitId} not found";
                    Logger.LogInformation(errorMessage);
                    var result = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, errorMessage);
                    result.IsNotFound = true;
                    return result;
                }

                // Visitor-level date, user and reason are written only on the first blacklisting.
                // A repeat call keeps the original date and user but still overwrites the visit's
                // reason below.
                if (!data.Visitor.IsBlacklist)
                {
                    data.Visitor.IsBlacklist = true;
                    data.Visitor.BlacklistDate = DateTimeOffset.UtcNow;
                    // With a null user, both parts concatenate as empty strings, so the stored
                    // name becomes a single space.
                    data.Visitor.BlacklistedByUserFullName = user?.FirstName + " " + user?.LastName;
                    data.Visitor.BlacklistedByUserID = user?.ACEPersonID;
                    data.Visitor.BlacklistReason = reason;
                }

                data.BlacklistReason = reason;
                // Clears any earlier exemption so this visit counts as blacklisted again.
                data.IsExemptBlacklist = false;
                data.UpdateDate = DateTimeOffset.UtcNow;

                await dbContext.SaveChangesAsync();

                // Returns the visitor's active visit when one is set, otherwise the visit passed
                // in. For example, blacklisting from an older visit returns the projection of the
                // current active visit.
                var returnData = await dbContext.Visits.Where(v => v.VisitID == (data.Visitor.ActiveVisitID ?? visitId)).ToVisitShort().FirstOrDefaultAsync();
                return ResultModel<VisitShort>.SuccessModelResult(returnData, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        /// <summary>
        /// Has two modes. With isExempt, only this visit is exempted and the visitor stays
        /// blacklisted. Without it, the visitor's blacklist flag is lifted and exemption and reason
        /// data are cleared from every one of the visitor's visits. The visitor's own
        /// BlacklistDate, BlacklistedBy fields and BlacklistReason are left as they were.
        /// </summary>
        public async Task<ResultModel<VisitShort>> RemoveBlacklistAsync(Guid visitId, bool isExempt, string userID)
        {
            try
            {
                // ThenInclude loads all of the visitor's visits so that the clearing loop below
                // reaches each of them, not only this one.
                var data = await dbContext.Visits.Include(v => v.Visitor).ThenInclude(v => v.Visits).Where(v => v.VisitID == visitId).FirstOrDefaultAsync();

                if (data == null)
                {
                    var errorMessage = $"Visit {visitId} not found";
                    Logger.LogInformation(errorMessage);
                    var result = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, errorMessage);
                    result.IsNotFound = true;
                    return result;
                }

                if (isExempt)
                {
                    data.ExemptBlacklistDate = DateTimeOffset.UtcNow;
                    data.ExemptBlacklistedByUserID = userID;
                    data.IsExemptBlacklist = true;
                }
                else
                {
                    data.Visitor.IsBlacklist = false;

                    foreach (var visit in data.Visitor.Visits)
                    {
                        visit.ExemptBlacklistDate = null;
                        visit.ExemptBlacklistedByUserID = null;
                        visit.IsExemptBlacklist = null;
                        visit.BlacklistReason = null;
                    }
                }

                // The lockout ID is cleared only when the affected visit is the visitor's active
                // visit, in either mode.
                if (data.Visitor.ActiveVisitID == visitId)
                {
                    data.Visitor.ACELockoutID = null;
                }
                data.UpdateDate = DateTimeOffset.UtcNow;

                await dbContext.SaveChangesAsync();

                // Unlike ToBlacklistAsync, this returns the visit passed in, even when the visitor
                // has a different active visit.
                var returnData = await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort().FirstOrDefaultAsync();
                return ResultModel<VisitShort>.SuccessModelResult(returnData, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        /// <summary>
        /// infoMessageTypeID picks the flag to dismiss: 1 resets WrongFillData to 0, 2 clears
        /// AdvancedAccessNeeded, and 3 sets HideVisitorHostIndication. UpdateDate and the save
        /// happen only when the flag actually changes, so repeated calls do nothing. An unknown ID
        /// is logged as a warning and still returns success.
        /// </summary>
        public async Task<ResultModel> HideInfoMessage(Guid visitId, int infoMessageTypeID, string userID)
        {
            try
            {
                var data = await dbContext.Visits.Where(v => v.VisitID == visitId).FirstOrDefaultAsync();

                if (data == null)
                {
                    var errorMessage = $"Visit {visitId} not found";
                    Logger.LogInformation(errorMessage);
                    var result = ResultModel.FailureResult(ErrorCode.GeneralException, errorMessage);
                    result.IsNotFound = true;
                    return result;
                }

                switch (infoMessageTypeID)
                {
                    case 1:
                        if (data.WrongFillData != 0)
                        {
                            data.WrongFillData = 0;
                            data.UpdateDate = DateTimeOffset.UtcNow;
                            await dbContext.SaveChangesAsync();
                        }
                        break;
                    case 2:
                        if (data.AdvancedAccessNeeded)
                        {
                            data.AdvancedAccessNeeded = false;
                            data.UpdateDate = DateTimeOffset.UtcNow;
                            await dbContext.SaveChangesAsync();
                        }
                        break;
                    case 3:
                        if (!data.HideVisitorHostIndication)
                        {
                            data.HideVisitorHostIndication = true;
                            data.UpdateDate = DateTimeOffset.UtcNow;
                            await dbContext.SaveChangesAsync();
                        }
                        break;
                    default:
                        Logger.LogWarning($"Incorrect parameter: infoMessageTypeID: {infoMessageTypeID}");
                        break;
                }

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        public async Task<ResultModel<List<VisitShort>>> GetByVisitorAsync(FilterControlPrevious filter)
        {
            try
            {
                // A null filter is replaced by a default one instead of failing.
                if (filter == null)
                    filter = new FilterControlPrevious();

                // Visits marked as deleted are excluded.
                var q = dbContext.Visits.Where(v => v.VisitorID == filter.VisitorID && !v.IsDelete);

                // The sort key falls back from actual arrival to expected arrival to creation
                // date, so a visit that never arrived sorts by its expected arrival. Any SortType
                // other than Oldest gives newest-first order.
                if (filter.SortType == Enums.SortTypeEnum.Oldest)
                    q = q.OrderBy(v => v.Arrival ?? v.ExpArrival ?? v.CreationDate);
                else
                    q = q.OrderByDescending(v => v.Arrival ?? v.ExpArrival ?? v.CreationDate);

                var returnData = await q.ToVisitShort().ToListAsync();
                return ResultModel<List<VisitShort>>.SuccessModelResult(returnData, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<VisitShort>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }


        /// <summary>
        /// Builds a string of the requested length with each character drawn independently from 36
        /// uppercase letters and digits using the cryptographic RandomNumberGenerator. For example,
        /// length 6 yields six such characters, and length 0 yields an empty string. A negative
        /// length makes Enumerable.Repeat throw.
        /// </summary>
        static string RandomString(int length)
        {
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length)
                .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
        }
    }
}
