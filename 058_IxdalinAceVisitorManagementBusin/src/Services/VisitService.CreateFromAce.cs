/*
 * Synchronises visitors, their visits and their card assignments from ACE records into the local
 * database through the shared dbContext. CreateVisitFromACEAsync handles one ACE visitor at a
 * time. It finds or creates the local Visitor, updates the photo, blacklist state and personal
 * fields, and saves. It then uses the visitor's ACE card records to load or create the active
 * Visit and copy visit data onto it. Only for a newly created visit does it call
 * updateActiveVisitFromACE, which matches VisitCard links to the ACE cards and derives the visit's
 * approve and in/out statuses. Both private helpers only stage changes, so the caller saves them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Matches the visit's card links to one visitor's ACE card records and adjusts the visit's
        /// statuses. It returns true when anything changed. It does not save; the caller must call
        /// SaveChangesAsync.
        /// </summary>
        private async Task<bool> updateActiveVisitFromACE(
            IGrouping<string, AceUpdateVisitor> visitorAceCards,
            Visit activeVisit
        )
        {
            // Set by either loop below, and it gates the status update, so statuses are only
            // reconsidered when a card link actually changed.
            bool needSave = false;
            // Reads oldCard.Card.ACECardID, so each VisitCard's Card navigation must already be
            // loaded.
            foreach (var oldCard in activeVisit.VisitCards)
            {
                // if card removed in ACE delete visitCard
                if (
                    oldCard.IsActive
              && !visitorAceCards.Any(
                    c => c.CARDID == oldCard.Card.ACECardID && !c.IsDELETED
                )
                )
                {
                    needSave = true;
                    oldCard.IsActive = false;
                    activeVisit.UpdateDate = DateTimeOffset.UtcNow;
                }
            }

            // Records with an empty CARDID or marked deleted never create or reactivate a link.
            foreach (var newCardAce in visitorAceCards.Where(c => !string.IsNullOrEmpty(c.CARDID) && !c.IsDELETED))
            {
                // The search includes inactive links, so a card that was removed earlier and then
                // reappears in ACE reuses its old link instead of getting a second one.
                var newCard = activeVisit.VisitCards.Where(c => c.Card.ACECardID == newCardAce.CARDID).FirstOrDefault();
                if (newCard == null)
                {
                    // Card rows are shared by ACE card ID. An existing Card is linked rather than
                    // duplicated, and a new one is built from the ACE code data only when none
                    // exists.
                    var card = await dbContext.Cards.Where(c => c.ACECardID == newCardAce.CARDID).FirstOrDefaultAsync();
                    if (card == null)
                    {
                        card = new Card()
                        {
                            ACECardID = newCardAce.CARDID,
                            CardID = Guid.NewGuid(),
                            CODEDATA = newCardAce.CODEDATA,
                            CODEDATA2 = newCardAce.CODEDATA2,
                            CODEDATA3 = newCardAce.CODEDATA3,
                            CODEDATA4 = newCardAce.CODEDATA4,
                            Number = newCardAce.CARDNO,
                            CardTypeID = (int)newCardAce.CARDTYPE
                        };
                        dbContext.Cards.Add(card);
                    }
                    newCard = new VisitCard()
                    {
                        CardID = card.CardID,
                        CreationDate = DateTimeOffset.UtcNow,
                        VisitCardID = Guid.NewGuid(),
                        VisitID = activeVisit.VisitID
                    };
                    // The new link is only staged here and is written by the caller's
                    // SaveChangesAsync.
                    dbContext.VisitCards.Add(newCard);
                }

                // A change is counted only when the link is not already active.
                if (!newCard.IsActive)
                {
                    needSave = true;
                    newCard.IsActive = true;
                    activeVisit.UpdateDate = DateTimeOffset.UtcNow;
                    activeVisit.AssignmentLastCardTime = DateTimeOffset.Now;
                }
            }

            if (needSave)
            {
                // If any link is still active, the visitor is treated as inside: approve status
                // and in/out status both become 1, and the departure is cleared.
                if (activeVisit.VisitCards.Any(c => c.IsActive))
                {
                    if (activeVisit.StatusApproveID != 1)
                    {
                        activeVisit.StatusApproveID = 1;
                        activeVisit.LastUpdateStatusApproveTime = DateTimeOffset.UtcNow;
                    }
                    if (activeVisit.StatusInOutID != 1)
                    {
                        activeVisit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                        activeVisit.StatusInOutID = 1;
                        activeVisit.Departure = null;
                        // Arrival is kept if already set. Otherwise it comes from the first ACE
                        // record's ARRIVALDATE, and the current time is used when that is null.
                        if (!activeVisit.Arrival.HasValue)
                        {
                            activeVisit.Arrival = DateTimeOffset.Now;
                            var dt = visitorAceCards.First().ARRIVALDATE;
                            if (dt.HasValue) activeVisit.Arrival = dt;
                        }
                    }
                }
                else if (
                    activeVisit.StatusInOutID == 1
                || activeVisit.StatusInOutID == 2
                )
                {
                    // Visits checked in without a card are left unchanged when their cards
                    // disappear.
                    if (activeVisit.IsCheckInWithoutCard != true)
                    {
                        activeVisit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                        activeVisit.StatusInOutID = 3;
                        activeVisit.Departure = DateTimeOffset.Now;
                        var dt = visitorAceCards.First().DEPARTDATE;
                        if (dt.HasValue) activeVisit.Departure = dt;
                    }
                }
            }

            return needSave;
        }

        /// <summary>
        /// Stages a new Visitor with a fresh random seven-character UniqueID and returns it
        /// unsaved.
        /// </summary>
        private async Task<Visitor> createVisitor(string aceVisitorID)
        {
            string uniqueID = "";
            bool exists = false;
            do
            {
                // отдельный UniqueID, во избежании продления другим посетителем.
                uniqueID = RandomString(7);
                // The uniqueness check queries the database, so it cannot see unsaved visitors.
                // CreateVisitFromACEAsync saves each visitor before it creates the next.
                exists = await dbContext.Visitors.AnyAsync(aa => aa.UniqueID == uniqueID);
            } while (exists);

            var visitor = new Visitor()
            {
                VisitorID = Guid.NewGuid(),
                ACEVisitorID = aceVisitorID,
                UniqueID = uniqueID
            };
            dbContext.Add(visitor);
            return visitor;
        }

        /// <summary>
        /// Processes each ACE visitor in order, saving after the personal data and again after the
        /// visit. cards is keyed by local VisitorID, and Guid.Empty holds the records of visitors
        /// not yet known locally. The method always returns a success result.
        /// </summary>
        public async Task<ResultModel> CreateVisitFromACEAsync(List<AceVisitor> visitors, Dictionary<Guid?, List<AceUpdateVisitor>> cards)
        {
            foreach (var visitorACE in visitors)
            {
                List<AceUpdateVisitor> cardsACE = null;
                // Photo is included so its byte length can be compared below.
                var visitor = await dbContext.Visitors.Where(v => v.ACEVisitorID == visitorACE.ACEVisitorID).Include(pp => pp.Photo).FirstOrDefaultAsync();
                if (visitor == null)
                {
                    visitor = await createVisitor(visitorACE.ACEVisitorID);
                    // A new visitor has no local key yet, so its records are taken from the
                    // Guid.Empty bucket. The dictionary indexer throws KeyNotFoundException if
                    // that key is absent.
                    cardsACE = cards[Guid.Empty].Where(v => v.ACEVisitorID == visitorACE.ACEVisitorID).ToList();
                }
                else
                {
                    // cardsACE stays null when there is no entry for this visitor, which skips all
                    // visit handling below.
                    cards.TryGetValue(visitor.VisitorID, out cardsACE);
                }

                if (visitorACE.Photo != null && visitorACE.Photo.Length > 0)
                {
                    // Изменилась картинка
                    if (visitor.Photo == null || visitor.Photo.FileValue.Length != visitorACE.Photo.Length)
                    {
                        // A photo counts as changed only when no photo is stored or the byte
                        // lengths differ. A new 5000-byte photo replacing a stored 5000-byte photo
                        // is not saved.
                        var file = new Data.Models.File
                        {
                            FileID = Guid.NewGuid(),
                            CreationDate = DateTimeOffset.UtcNow,
                            FileValue = visitorACE.Photo,
                            Size = visitorACE.Photo.Length,
                            OriginalName = "photo.jpg",
                            ContentType = "image/jpeg",
                        };
                        dbContext.Files.Add(file);
                        visitor.PhotoID = file.FileID;
                    }
                }

                // Later copied onto the visit as IsExemptBlacklist, but only when a visit is
                // processed for this visitor.
                bool isExemptBlacklist = false;
                if (visitorACE.IsBlacklist && !visitor.IsBlacklist)
                {
                    visitor.IsBlacklist = true;
                    visitor.BlacklistReason = visitorACE.BlacklistReason;
                    visitor.BlacklistedByUserFullName = visitorACE.BlacklistedBy;
                    // The "sync " prefix marks a block that came from ACE, so that only such
                    // blocks are lifted automatically when ACE unblocks the visitor.
                    visitor.ACELockoutID = "sync " + visitorACE.ACELockoutID;
                }
                else if (!visitorACE.IsBlacklist && visitor.IsBlacklist)
                {
                    if (visitor.ACELockoutID?.Contains( "sync " ) == true)
                    {
                        visitor.IsBlacklist = false;
                        visitor.BlacklistReason = null;
                        visitor.ACELockoutID = null;
                    }

                    // Without an active visit, even a locally set block is lifted when ACE sends
                    // records and none of them carries a CARDID. If cardsACE is null, the
                    // null-conditional comparison is false, so the visitor is exempted instead of
                    // unblocked.
                    if (visitor.ActiveVisitID == null)
                    {
                        if (cardsACE?.Any(cc => !string.IsNullOrEmpty(cc.CARDID)) == false)
                        {
                            // Проверка, на активность карточки что бы не сняли блокировку
                            visitor.IsBlacklist = false;
                            visitor.BlacklistReason = null;
                            visitor.ACELockoutID = null;
                        }
                        else
                        {
                            isExemptBlacklist = true;
                        }
                    }
                    else
                    {
                        // With an active visit, the block stays, and the visit is marked exempt
                        // instead.
                        isExemptBlacklist = true;
                    }
                }


                // Personal fields are overwritten from ACE on every sync, including with null
                // values.
                visitor.LastName = visitorACE.LastName;
                visitor.DocumentTypeID = visitorACE.DocumentTypeID;
                visitor.DocumentOtherName = visitorACE.DocumentOtherName;
                visitor.DocumentNumber = visitorACE.DocumentNumber;
                visitor.Nationality = visitorACE.Nationality;
                visitor.DocumentDateOfExpiry = visitorACE.DocumentDateOfExpiry;
                visitor.Title = visitorACE.Title;
                visitor.GenderID = visitorACE.GenderID;
                visitor.FirstName = visitorACE.FirstName;
                visitor.Patronymic = visitorACE.Patronymic;
                visitor.CompanyName = visitorACE.CompanyName;
                visitor.DateOfBirth = visitorACE.DateOfBirth;
                visitor.CarLicenceNumber = visitorACE.CarLicenceNumber;
                visitor.StreetHouseNo = visitorACE.StreetHouseNo;
                visitor.ZipCode = visitorACE.ZipCode;
                visitor.City = visitorACE.City;
                visitor.Country = visitorACE.Country;
                visitor.PhoneMobile = visitorACE.PhoneMobile;
                visitor.Email = visitorACE.Email;
                visitor.Notes = visitorACE.Notes;

                // Saves the visitor before visit handling, so any continue below still keeps these
                // changes.
                await dbContext.SaveChangesAsync();

                if (cardsACE?.Any() == true)
                {
                    // Visit data is taken from the first record only.
                    var timeVisit = cardsACE.First();
                    if (timeVisit.IsUpdateOnlyPersonalData) continue;
                    Visit visit;
                    // An ActiveVisitID in the record means the visit already exists locally. If it
                    // has been deleted, the visitor is skipped with a warning and no new visit is
                    // created.
                    if (timeVisit.ActiveVisitID != null)
                    {
                        visit = await dbContext.Visits.Where(vv => vv.VisitID == timeVisit.ActiveVisitID).FirstOrDefaultAsync();
                        if (visit == null)
                        {
                            Logger.LogWarning($"[Custom] Visit was removed from systems. VisitID: {timeVisit.ActiveVisitID} visitorID: {visitor.ACEVisitorID}");
                            continue;
                        }
                    }
                    else
                    {
                        // A new visit takes its arrival and departure directly from the record and
                        // becomes the visitor's active visit. VisitCards starts empty so
                        // updateActiveVisitFromACE can iterate over it.
                        visit = new Visit()
                        {
                            VisitID = Guid.NewGuid(),
                            CreationDate = DateTimeOffset.UtcNow,
                            UpdateDate = DateTimeOffset.UtcNow,
                            CreatorUserID = "Synchronize",
                            VisitorID = visitor.VisitorID,

                            Departure = timeVisit.DEPARTDATE,
                            Arrival = timeVisit.ARRIVALDATE,
                        };

                        visitor.ActiveVisitID = visit.VisitID;
                        visit.VisitCards = new List<VisitCard>();
                        dbContext.Add(visit);
                    }

                    visit.ExpArrival = timeVisit.ARRIVALEXPECTED;
                    visit.ExpDeparture = timeVisit.DEPARTEXPECTED;
                    visit.AuthUntil = timeVisit.AUTHUNTIL;
                    visit.AuthFrom = timeVisit.AUTHFROM;

                    // Mapping new
                    visit.VisitorClassID = timeVisit.PERSCLASSID;
                    visit.VisitorClassName = timeVisit.PERSCLASSNAME;
                    visit.Location = visitorACE.Location;
                    visit.Reason = visitorACE.Reason;
                    visit.ExtOpenTime = visitorACE.ExtendedDoorOpeningTimes;
                    visit.ACEHostPersonID = visitorACE.ACEHostPersonID;
                    visit.HostFirstName = visitorACE.HostFirstName;
                    visit.HostLastName = visitorACE.HostLastName;
                    visit.HostEmail = visitorACE.HostEmail;
                    visit.ACEAttendantPersonID = visitorACE.ACEAttendantPersonID;
                    visit.AttendantFirstName = visitorACE.AttendantFirstName;
                    visit.AttendantLastName = visitorACE.AttendantLastName;
                    // The flag is only ever set here, never cleared.
                    if (isExemptBlacklist)
                    {
                        visit.IsExemptBlacklist = true;
                    }

                    // The visitor was already saved, so the only pending changes are to this
                    // visit. Assigning unchanged values does not mark it modified, so an existing
                    // visit's UpdateDate moves only when a mapped value actually differs.
                    if (dbContext.ChangeTracker.HasChanges())
                    {
                        visit.UpdateDate = DateTimeOffset.UtcNow;
                    }
                    await dbContext.SaveChangesAsync();

                    // Card links and statuses are synchronised only for a visit created in this
                    // call; existing visits keep their cards as they are.
                    if (timeVisit.ActiveVisitID == null)
                    {
                        // For a new visitor, every record shares one ACEVisitorID, so the first
                        // group contains all of them. For an existing visitor, only the group of
                        // the first ACEVisitorID is used.
                        await updateActiveVisitFromACE(cardsACE.GroupBy(rr => rr.ACEVisitorID).First(), visit);
                        await dbContext.SaveChangesAsync();
                    }
                }
            }

            return ResultModel.SuccessResult(ErrorCode.NoError);
        }
    }
}
