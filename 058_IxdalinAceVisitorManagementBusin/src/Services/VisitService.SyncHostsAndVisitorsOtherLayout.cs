/*
 * Refreshes stored visits with profile data from ACE. The repository is asked for visits matching
 * a new FilterFromACE. Their visitor IDs go to aceService in one batch call, and the combined host
 * and attendant IDs go in another. The returned names, document number, email and authorization
 * window are copied onto each visit, and the host and attendant not-found flags record whether a
 * matching person came back. All visits are then written back with UpdateRange followed by
 * SaveAsync, and any exception is logged and turned into a generic error result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        #region Implementation of IVisitService

        public async Task<ResultSyncDataFromACE> SyncHostsAndVisitors()
        {
            try
            {
                var findVisitsResult = await uow.VisitRepository.FindVisits(new FilterFromACE());

                // A failed query is passed on as its errors joined with semicolons; for example,
                // errors "a" and "b" give "a;b".
                if (findVisitsResult.Status == StatusEnum.Error)
                {
                    return new ResultSyncDataFromACE { Errors = string.Join(";", findVisitsResult.Errors) };
                }

                // With no visits nothing is fetched or saved, and the result comes back without
                // errors.
                if (findVisitsResult.Data.Data.Count <= 0) return new ResultSyncDataFromACE();
                {
                    // VisitorID.Value throws if any visit lacks a visitor ID. That sends the whole
                    // run to the catch block and its generic error.
                    var visitorIDs = findVisitsResult.Data.Data.Select(v => v.VisitorID.Value.ToString()).Distinct().ToList();
                    // Hosts and attendants share one ID list so a single profile call covers both.
                    // A person who hosts two visits and attends a third is requested only once.
                    var hostAndAttendantIDs = findVisitsResult.Data.Data.SelectMany(v => new[] { v.AttendantID.ToString(), v.HostID.ToString() }).Distinct().ToList();

                    var visitorProfilesFromACE = await aceService.GetVisitorsProfilesByIDs(visitorIDs);
                    var hostAndAttendantAceProfiles = await aceService.GetAceProfiles(hostAndAttendantIDs);

                    List<Person> hostPersons = new List<Person>();
                    List<Person> attendantPersons = new List<Person>();

                    // With no profile data both lists stay empty. If the call still reported
                    // success, every visit then gets HostNotFound and AttendantNotFound set.
                    if(hostAndAttendantAceProfiles.Data != null)
                    {
                        // A person who is host on one visit and attendant on another lands in both
                        // lists.
                        hostPersons = hostAndAttendantAceProfiles.Data.Where(rp => findVisitsResult.Data.Data.Select(v => v.HostID.ToString()).ToList().Contains(rp.PersonID)).ToList();
                        attendantPersons = hostAndAttendantAceProfiles.Data.Where(rp => findVisitsResult.Data.Data.Select(v => v.AttendantID.ToString()).ToList().Contains(rp.PersonID)).ToList();
                    }

                    foreach (var visit in findVisitsResult.Data.Data)
                    {
                        visit.IsService = true;

                        // When the visitor lookup fails, the visit keeps its stored name, document
                        // number and authorization values.
                        if (visitorProfilesFromACE.Success)
                        {
                            // IDs are compared ignoring case, so Guid text in upper or lower case
                            // still matches.
                            var visitorProfileFromACE = visitorProfilesFromACE.Data.FirstOrDefault(v =>
                                string.Equals(v.VisitorID, visit.VisitorID.ToString(), StringComparison.CurrentCultureIgnoreCase));

                            if (visitorProfileFromACE != null)
                            {
                                visit.LastName = visitorProfileFromACE.LastName;
                                visit.FirstName = visitorProfileFromACE.FirstName;
                                visit.DocumentNumber = visitorProfileFromACE.DocumentNumber;
                                visit.AuthUntil = visitorProfileFromACE.AuthUntil;
                                visit.AuthFrom = visitorProfileFromACE.AuthFrom;
                            }
                        }

                        // When the host and attendant lookup fails, both not-found flags are left
                        // as they were instead of being set.
                        if (hostAndAttendantAceProfiles.Success)
                        {
                            var hostProfileFromACE = hostPersons.FirstOrDefault(i => string.Equals(i.PersonID, visit.HostID.ToString(), StringComparison.CurrentCultureIgnoreCase));
                            if (hostProfileFromACE != null)
                            {
                                visit.HostLastName = hostProfileFromACE.LastName;
                                visit.HostFirstName = hostProfileFromACE.FirstName;
                                visit.HostEmail = hostProfileFromACE.Email;

                                visit.HostNotFound = false;
                            }
                            else
                            {
                                visit.HostNotFound = true;
                            }

                            var attendantProfileFromACE = attendantPersons.FirstOrDefault(i => string.Equals(i.PersonID, visit.AttendantID.ToString(), StringComparison.CurrentCultureIgnoreCase));
                            if (attendantProfileFromACE != null)
                            {
                                visit.AttendantFirstName = attendantProfileFromACE.FirstName;
                                visit.AttendantLastName = attendantProfileFromACE.LastName;

                                visit.AttendantNotFound = false;
                            }
                            else
                            {
                                visit.AttendantNotFound = true;
                            }
                        }
                    }

                    // Every fetched visit is passed back, including ones whose profiles were not
                    // found.
                    await uow.VisitRepository.UpdateRange(findVisitsResult.Data.Data);
                    await uow.SaveAsync();

                    return new ResultSyncDataFromACE();
                }
            }
            catch (Exception e)
            {
                logger.LogError(e, "e");
            }

            // Reached only after an exception, since every path through the try block returns.
            return new ResultSyncDataFromACE { Errors = "Cannot updated profiles from ACE" };
        }

        #endregion
    }
}
