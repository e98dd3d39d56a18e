/*
 * Reads, filters, edits, soft-deletes, blacklists and exports person rows held in the EF Core
 * context, and keeps each person's card links in step with card data passed in by callers. Most
 * methods load tracked entities, change them in memory, and write everything with one
 * SaveChangesAsync. All methods except ExportPersons catch every exception, log it and return a
 * failure ResultModel instead of throwing. GetFilterControlPerson builds the shared
 * filter-and-sort query for both the paged list and the export. A field-access dictionary decides
 * which person fields EditAsync may overwrite and which columns ExportPersons writes.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Globalization;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System.Reflection;
using System.Resources;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    /// <summary>
    /// The context used throughout is the inherited dbContext, so every method on one instance
    /// shares the same change tracker, and entities loaded by one call stay tracked for later
    /// calls.
    /// </summary>
    public class PersonService : BaseService<PersonService>, IPersonService
    {
        /// <summary>
        /// Each entry pairs an export property name with the field-access key that controls it. A
        /// null key means the column is always exported, which applies to AuthorizationNames and
        /// CardNumbers. GroupJoin in ExportPersons keeps this array's order, so IncludedFields
        /// lists the names in this order.
        /// </summary>
        private readonly ExportField[] _exportFields = new ExportField[]
        {
            new ("PersNo", "PersonPersNo"),
            new ("Title", "PersonTitle"),
            new ("FirstName", "PersonFirstName"),
            new ("LastName", "PersonLastName"),
            new ("PatronymicName", "PersonPatronymic"),
            new ("Gender", "PersonGender"),
            new ("DateOfBirth", "PersonDateOfBirth"),
            new ("PersonClass", "PersonClass"),
            new ("Company", "PersonCompany"),
            new ("StreetAndNumber", "PersonStreetAndNumber"),
            new ("LicencePlateNumber", "PersonLicensePlateNumber"),
            new ("City", "PersonCity"),
            new ("ZipCode", "PersonZipCode"),
            new ("Country", "PersonCountry"),
            new ("Notes", "PersonNotes"),
            new ("Department", "PersonDepartment"),
            new ("Position", "PersonPosition"),
            new ("PhoneNumber", "PersonPhoneNumber"),
            new ("Email", "PersonEmail"),
            new ("Manager", "PersonManager"),
            new ("OfficeAssistant", "PersonOfficeAssistant"),
            new ("AuthFrom", "PersonAuthFrom"),
            new ("AuthUntil", "PersonAuthUntil"),
            new ("AuthorizationNames", null!),
            new ("CardNumbers", null!),
        };

        /// <summary>
        /// Logger and dbContext, used by every method, come from BaseService through this
        /// constructor.
        /// </summary>
        public PersonService(ILogger<PersonService> logger, CMContext dbContext) : base(logger, dbContext)
        { }

        /// <inheritdoc cref="IPersonService.GetListAsync(FilterControlPerson, int)"/>
        public async Task<ResultModel<PersonList>> GetListAsync(FilterControlPerson filter, int pageSize)
        {
            try
            {
                // A null filter is replaced by a default one, so GetFilterControlPerson never sees
                // null here and does not throw.
                filter = filter ?? new FilterControlPerson();

                //forming query
                var filteredDataQuery = GetFilterControlPerson(filter);

                // A refresh reloads every row shown so far in one page. For example, with pageSize
                // 20 and Page 2, it reads 60 rows from page 0. The filter object passed in is
                // changed, so the caller sees Page reset to 0.
                if (filter.IsRefreshPage)
                {
                    pageSize *= filter.Page + 1;
                    filter.Page = 0;
                }

                IList<PersonShort>? persons = null;
                int count = 0;
                // The page and the total count are two separate queries over the same filtered
                // source, so Count is the full match count, not the size of the returned page.
                try
                {
                    persons = await filteredDataQuery.AsNoTracking()
                    .Page(pageSize, filter.Page)
                    .ToPersonShort<PersonShort>()
                    .ToListAsync();

                    count = await filteredDataQuery.AsNoTracking().CountAsync();
                }
                catch (SqlException ex)
                when (ex.Number == 1205)
                {
                    // SQL Server error 1205 marks this session as a deadlock victim. Both queries
                    // are retried once after 1.5 seconds, and a second failure of any kind falls
                    // to the outer catch and becomes a failure result.
                    Logger.LogWarning(ex, ex.Message);
                    Thread.Sleep(1500);
                    persons = await filteredDataQuery.AsNoTracking()
                    .Page(pageSize, filter.Page)
                    .ToPersonShort<PersonShort>()
                    .ToListAsync();

                    count = await filteredDataQuery.AsNoTracking().CountAsync();
                }

                return ResultModel<PersonList>.SuccessModelResult(new PersonList()
                {
                    Persons = persons,
                    Count = count
                });
            }
            catch (Exception ex)
            {
                // Any exception, including one from the retry, is logged and returned as a failure
                // carrying the exception message rather than thrown.
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonList>.FailureModelResult(ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.GetAsync(Guid)"/>
        public async Task<ResultModel<PersonFull>> GetAsync(Guid personId)
        {
            try
            {
                // Deleted and retention-processed persons are not excluded here, so this lookup
                // returns them as well.
                var person = await dbContext.Persons
                    .Where(v => v.PersonID == personId)
                    .Include(c => c.PersonCards)
                    .ToPersonFull<PersonFull>()
                    .FirstOrDefaultAsync();

                // A missing person is reported as a failure with IsNotFound set, so callers can
                // tell "no such person" apart from other errors by checking that flag.
                if (person == null)
                {
                    var constMsg = $"Person {personId} not found";
                    Logger.LogInformation(constMsg);
                    ResultModel<PersonFull> result = ResultModel<PersonFull>.FailureModelResult(ErrorCode.InternalServerError, constMsg);
                    result.IsNotFound = true;
                    return result;
                }

                return ResultModel<PersonFull>.SuccessModelResult(person);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonFull>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.GetListAsync(List{Guid})"/>
        public async Task<ResultModel<List<PersonShort>>> GetListAsync(List<Guid> personIds)
        {
            try
            {
                // Returns one PersonShort for each matching ID. IDs with no row are skipped, and
                // deleted persons are not filtered out. An empty list gives an empty result.
                return ResultModel<List<PersonShort>>.SuccessModelResult(
                    await dbContext.Persons
                        .Include(c => c.PersonCards)
                        .Where(p => personIds.Contains(p.PersonID))
                        .ToPersonShort<PersonShort>()
                        .ToListAsync());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<PersonShort>>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The new person is only staged in the context with a fresh ID, the ACE ID and an empty
        /// card list. It reaches the database when the caller runs SaveChangesAsync, as EditAsync
        /// does after filling the other fields.
        /// </summary>
        private Data.Models.Person CreatePerson(string acePersonID)
        {
            var person = new Data.Models.Person()
            {
                PersonID = Guid.NewGuid(),
                ACEPersonID = acePersonID,
                PersonCards = new List<Data.Models.PersonCard>(),
                CreationDate = DateTimeOffset.UtcNow
            };

            dbContext.Add(person);
            return person;
        }

        /// <inheritdoc cref="IPersonService.EditAsync(PersonEditFromACE, string, Dictionary{string, ConfigurationSystemByGroup})"/>
        public async Task<ResultModel<Guid>> EditAsync(PersonEditFromACE data, string userID, Dictionary<string, ConfigurationSystemByGroup> fieldAccess)
        {
            try
            {
                // Only persons that are neither soft-deleted nor retention-processed can be
                // edited. A match on either flag counts as not found below.
                var person = await dbContext.Persons.Where(v => v.PersonID == data.Person.PersonID && !v.IsDelete && !v.WasAppliedRetentionPolicy).FirstOrDefaultAsync();

                // A null PersonID in the payload means "create", so a new person is staged. A
                // non-null ID that matched no editable row gives PersonNotFoundError instead of a
                // new row.
                if (person == null)
                {
                    if (data.Person.PersonID != null)
                    {
                        var constMsg = $"Person {data.Person.PersonID} not found";
                        Logger.LogInformation(constMsg);
                        ResultModel<Guid> result = ResultModel<Guid>.FailureModelResult(ErrorCode.PersonNotFoundError);
                        result.IsNotFound = true;
                        return result;
                    }
                    else
                        person = CreatePerson(data.ACEPersonID);
                }
                else
                {
                    // On an existing person the ACE ID changes only when a non-empty one is
                    // supplied, so an empty value never erases a stored link.
                    if (!string.IsNullOrEmpty(data.ACEPersonID))
                        person.ACEPersonID = data.ACEPersonID;
                }
                // LastName is written on every call without a field-access check. Every field
                // below is copied only when fieldAccess grants its key, and fields without access
                // keep their stored values.
                person.LastName = data.Person.LastName;
                if (fieldAccess.HaveAccessToField("PersonPersNo"))
                    person.PersNo = data.Person.PersNo;

                if (fieldAccess.HaveAccessToField("PersonClass"))
                {
                    person.PersClassID = data.Person.PersClassID;
                    person.PersClassName = data.Person.PersClassName;
                }

                if (fieldAccess.HaveAccessToField("PersonTitle"))
                    person.Title = data.Person.Title;

                // Zero or negative gender IDs are stored as null. For example, 0 becomes null and
                // 2 stays 2.
                if (fieldAccess.HaveAccessToField("PersonGender"))
                    person.GenderID = data.Person.GenderID <= 0 ? null : data.Person.GenderID;

                if (fieldAccess.HaveAccessToField("PersonFirstName"))
                    person.FirstName = data.Person.FirstName;

                if (fieldAccess.HaveAccessToField("PersonPatronymic"))
                    person.Patronymic = data.Person.Patronymic;

                if (fieldAccess.HaveAccessToField("PersonCompany"))
                {
                    person.ACECompanyID = data.Person.ACECompanyID;
                    person.CompanyName = data.Person.CompanyName;
                }


                if (fieldAccess.HaveAccessToField("PersonDateOfBirth"))
                    person.DateOfBirth = data.Person.DateOfBirth;

                if (fieldAccess.HaveAccessToField("PersonLicensePlateNumber"))
                    person.CarLicenceNumber = data.Person.CarLicenceNumber;

                if (fieldAccess.HaveAccessToField("PersonStreetAndNumber"))
                    person.StreetHouseNo = data.Person.StreetHouseNo;

                if (fieldAccess.HaveAccessToField("PersonZipCode"))
                    person.ZipCode = data.Person.ZipCode;

                if (fieldAccess.HaveAccessToField("PersonCity"))
                    person.City = data.Person.City;

                if (fieldAccess.HaveAccessToField("PersonCountry"))
                    person.Country = data.Person.Country;

                if (fieldAccess.HaveAccessToField("PersonPhoneNumber"))
                    person.PhoneMobile = data.Person.PhoneMobile;

                if (fieldAccess.HaveAccessToField("PersonEmail"))
                    person.Email = data.Person.Email;

                // One photo field is guarded by two keys, and either the upload or the capture
                // permission is enough to replace PhotoID.
                if (fieldAccess.HaveAccessToField("PersonUploadPhoto") || fieldAccess.HaveAccessToField("PersonCapturePhoto"))
                    person.PhotoID = data.Person.PhotoID;

                if (fieldAccess.HaveAccessToField("PersonNotes"))
                    person.Notes = data.Person.Notes;

                if (fieldAccess.HaveAccessToField("PersonDepartment"))
                    person.Department = data.Person.Department;

                if (fieldAccess.HaveAccessToField("PersonPosition"))
                    person.Position = data.Person.Position;

                if (fieldAccess.HaveAccessToField("PersonManager"))
                    person.Manager = data.Person.Manager;

                if (fieldAccess.HaveAccessToField("PersonOfficeAssistant"))
                    person.OfficeAssistant = data.Person.OfficeAssistant;

                if (fieldAccess.HaveAccessToField("PersonAuthFrom"))
                    person.AuthFrom = data.Person.AuthFrom;

                if (fieldAccess.HaveAccessToField("PersonAuthUntil"))
                    person.AuthUntil = data.Person.AuthUntil;

                // Authorizations are replaced as a whole set: every stored row for the person is
                // marked for removal and the payload's list is added. An empty payload list
                // therefore clears them all. Both steps take effect together at the single
                // SaveChangesAsync below.
                dbContext.PersonAuthorizations.RemoveRange(dbContext.PersonAuthorizations.Where(p => p.PersonID == person.PersonID));

                // Each authorization gets a new PersonAuthorizationID, so rows are never reused
                // between edits.
                foreach (var auth in data.Person.Authorizations)
                {
                    dbContext.PersonAuthorizations.Add(new PersonAuthorization()
                    {
                        PersonID = person.PersonID,
                        AuthorizationID = auth.AuthorizationID,
                        Name = auth.Name,
                        Description = auth.Description,
                        PersonAuthorizationID = Guid.NewGuid()
                    });
                }

                // UpdateDate is stamped in UTC on every successful edit, even when access rules
                // blocked every optional field.
                person.UpdateDate = DateTimeOffset.UtcNow;
                await dbContext.SaveChangesAsync();

                return ResultModel<Guid>.SuccessModelResult(person.PersonID);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<Guid>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.SaveACEUpdateDateAsync(string, string)"/>
        public async Task<ResultModel> SaveACEUpdateDateAsync(string acePersonID, string aceUpdateDate)
        {
            try
            {
                // The person is found by ACE ID and the first match is used. Deleted persons are
                // not excluded.
                var person = await dbContext.Persons.Where(v => v.ACEPersonID == acePersonID).FirstOrDefaultAsync();
                if (person == null)
                {
                    var constMsg = "Person " + acePersonID + " not found";
                    Logger.LogInformation(constMsg);
                    ResultModel result = ResultModel.FailureResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }

                // The ACE update date is stored as the given string, unparsed, and UpdateDate is
                // left untouched.
                person.ACEUpdateDate = aceUpdateDate;
                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.DeassignmentCardsAsync(IList{PersonCard}, Guid?, string)"/>
        public async Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<Models.Persons.PersonCard> numbers, Guid? skipPersonId, string userID)
        {
            try
            {
                // A null or empty card list returns an empty ID list at once, without querying.
                if (numbers == null || !numbers.Any())
                    return ResultModel<List<string>>.SuccessModelResult(new List<string>());

                // Each code (and each non-empty second code) is wrapped in seven zeros so that the
                // database-side Contains matches a stored CODEDATA or CODEDATA2 inside the joined
                // string; for codes "12" and "345" the string is
                // "0000000120000000345" plus seven trailing zeros. This is only a coarse
                // pre-filter, and the exact match happens in memory below.
                String search_Card_CodeData_With_Zero = "0000000" + string.Join("0000000", numbers.Select(n => n.CodeData).Concat(numbers.Select(n => n.CodeData2).Where(c => !string.IsNullOrEmpty(c)))) + "0000000";

                // The zero-padded string lets the database keep only non-deleted persons, other
                // than skipPersonId, who hold at least one card whose CODEDATA or non-empty
                // CODEDATA2 occurs inside it. Cards and their Card rows are loaded for the
                // in-memory check.
                var persons = await dbContext.Persons.Include(c => c.PersonCards)
                    .ThenInclude(cc => cc.Card)
                    .Where(v => !v.IsDelete
                         && v.PersonID != skipPersonId
                         && v.PersonCards.Any(vc => search_Card_CodeData_With_Zero.Contains(vc.Card.CODEDATA) ||
                             (vc.Card.CODEDATA2 != null && vc.Card.CODEDATA2 != "" && search_Card_CodeData_With_Zero.Contains(vc.Card.CODEDATA2))))
                    .ToListAsync();

                // The exact match compares codes after TrimZerosCard. Each given CodeData is
                // tested against both stored codes, and a non-empty CodeData2 is tested the same
                // way. Only cards that are still active are matched and switched off, and the
                // owning person's UpdateDate is stamped.
                foreach (var person in persons)
                {
                    foreach (var card in person.PersonCards)
                    {
                        if (numbers.Any(cn => card.IsActive && (cn.CodeData.TrimZerosCard() == card.Card.CODEDATA.TrimZerosCard() || cn.CodeData.TrimZerosCard() == card.Card.CODEDATA2.TrimZerosCard() ||
                                (!string.IsNullOrEmpty(cn.CodeData2.TrimZerosCard()) && (cn.CodeData2.TrimZerosCard() == card.Card.CODEDATA.TrimZerosCard() || cn.CodeData2.TrimZerosCard() == card.Card.CODEDATA2.TrimZerosCard())))))
                        {
                            card.IsActive = false;
                            person.UpdateDate = DateTimeOffset.UtcNow;
                        }
                    }
                }

                // The returned ACE IDs cover every person the pre-filter loaded, whether or not
                // one of their cards was actually switched off.
                await dbContext.SaveChangesAsync();
                return ResultModel<List<string>>.SuccessModelResult(persons.Select(t => t.ACEPersonID).ToList());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<string>>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.ReAssignmentCardsAsync(Guid, ReassignCardsResult, string)"/>
        public async Task<ResultModel<PersonShort>> ReAssignmentCardsAsync(Guid personId, ReassignCardsResult aceReassignCardsResult, string userID)
        {
            try
            {
                // Cards and their Card rows are loaded so deassigned and assigned cards can be
                // matched by ACECardID in memory.
                var person = await dbContext.Persons.Include(c => c.PersonCards)
                    .ThenInclude(cc => cc.Card)
                    .Where(v => v.PersonID == personId)
                    .FirstOrDefaultAsync();

                if (person == null)
                {
                    var errMsg = $"Person {personId} not found";
                    Logger.LogInformation(errMsg);
                    var result = ResultModel<PersonShort>.FailureModelResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }

                // A deassigned card is deactivated only if this person already holds it. Unknown
                // card IDs are ignored, and the link row stays, marked inactive.
                if (aceReassignCardsResult.DeassignedCards != null)
                {
                    foreach (var card in aceReassignCardsResult.DeassignedCards)
                    {
                        var dbCard = person.PersonCards.FirstOrDefault(c => c.Card.ACECardID == card.ACECardID);
                        if (dbCard != null)
                            dbCard.IsActive = false;
                    }
                }

                if (aceReassignCardsResult.AssignedCards != null)
                {
                    // All needed Card rows are fetched in one query, using distinct ACE IDs,
                    // before the loop instead of one query per card.
                    var aceIDs = aceReassignCardsResult.AssignedCards.Select(c => c.ACECardID).Distinct().ToList();
                    var dbCards = await dbContext.Cards.Where(c => aceIDs.Contains(c.ACECardID)).ToListAsync();
                    foreach (var card in aceReassignCardsResult.AssignedCards)
                    {
                        var dbCard = dbCards.FirstOrDefault(c => c.ACECardID == card.ACECardID);

                        // A card not yet stored gets a new CardID keyed by its ACE ID. Its data
                        // fields are then overwritten from the result whether the card is new or
                        // existing.
                        if (dbCard == null)
                        {
                            dbCard = new Card()
                            {
                                ACECardID = card.ACECardID,
                                CardID = Guid.NewGuid(),
                            };
                            dbContext.Add(dbCard);
                        }
                        dbCard.Number = card.CardNumber;
                        dbCard.CODEDATA = card.CodeData;
                        dbCard.CODEDATA2 = card.CodeData2;
                        dbCard.AceCardType = card.AceCardType;
                        dbCard.AceCardVariation = card.AceCardVariation;
                        dbCard.CodeLength = card.CodeLength;

                        // The person-card link is reused when it exists, even if inactive, and a
                        // new one is staged otherwise. This keeps at most one link per ACE card
                        // for this person from this path.
                        var personCard = person.PersonCards.FirstOrDefault(c => c.Card.ACECardID == card.ACECardID);

                        if (personCard == null)
                        {
                            personCard = new Data.Models.PersonCard()
                            {
                                CardID = dbCard.CardID,
                                CreationDate = DateTimeOffset.UtcNow,
                                PersonCardID = Guid.NewGuid(),
                                PersonID = personId,
                            };
                            dbContext.Add(personCard);
                        }

                        // Assignment time and user are stamped only when a link changes from
                        // inactive to active. Re-sending an already active card leaves them
                        // unchanged. The time uses DateTimeOffset.Now, the local offset, unlike
                        // the UTC stamps elsewhere.
                        if (!personCard.IsActive)
                        {
                            personCard.IsActive = true;
                            person.AssignmentLastCardTime = DateTimeOffset.Now;
                            person.AssignmentLastCardUserID = userID;
                        }
                    }
                }
                // Changes are saved only when the result says processing is needed. Without that
                // flag the staged edits are not written by this call.
                if (aceReassignCardsResult.NeedProcessing)
                {
                    person.UpdateDate = DateTimeOffset.UtcNow;
                    await dbContext.SaveChangesAsync();
                }

                // The returned PersonShort is read again from the database by personId rather than
                // built from the tracked entity.
                return ResultModel<PersonShort>.SuccessModelResult(await dbContext.Persons.Where(v => v.PersonID == personId).ToPersonShort<PersonShort>().FirstOrDefaultAsync());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonShort>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.GetAsync(string, string)"/>
        public async Task<ResultModel<PersonShort>> GetAsync(string acePersonID, string card)
        {
            try
            {
                // Several persons can share one ACE ID, so all of them are read.
                var person = await dbContext.Persons.Where(v => v.ACEPersonID == acePersonID).ToPersonShort<PersonShort>().ToListAsync();
                if (!person.Any())
                {
                    // When no person has this ACE ID, the call still succeeds, returning a stub
                    // with only ACEPersonID filled and IsNotFound set.
                    ResultModel<PersonShort> res = ResultModel<PersonShort>.SuccessModelResult(new PersonShort() { ACEPersonID = acePersonID });
                    res.IsNotFound = true;
                    return res;
                }

                // Ordering by a boolean descending puts persons whose trimmed card numbers include
                // the trimmed card first, because true sorts after false. If none match, the first
                // row in the list's order is returned.
                return ResultModel<PersonShort>.SuccessModelResult(person.OrderByDescending(d => d.Cards.Select(n => n.CardNumber.TrimZerosCard()).Contains(card.TrimZerosCard())).FirstOrDefault());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonShort>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.AssignmentCardsAsync(Guid, string, IList{CardInfo}, string)"/>
        public async Task<ResultModel<PersonShort>> AssignmentCardsAsync(Guid personId, string acePersonID, IList<CardInfo> cards, string userID)
        {
            try
            {
                // With no cards the person is returned unchanged. That result can hold null if
                // personId does not exist, since the not-found check below is skipped.
                if (cards == null || !cards.Any())
                    return ResultModel<PersonShort>.SuccessModelResult(await dbContext.Persons.Where(v => v.PersonID == personId).ToPersonShort<PersonShort>().FirstOrDefaultAsync());

                var person = await dbContext.Persons.Include(c => c.PersonCards)
                    .ThenInclude(cc => cc.Card)
                    .Where(v => v.PersonID == personId)
                    .FirstOrDefaultAsync();

                if (person == null)
                {
                    var errMsg = $"Person {personId} not found";
                    Logger.LogInformation(errMsg);
                    var result = ResultModel<PersonShort>.FailureModelResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }

                // As in ReAssignmentCardsAsync, the matching Card rows are loaded once by distinct
                // ACE ID before the loop.
                var aceIDs = cards.Select(c => c.ACECardID).Distinct().ToList();
                List<Card> dbCards = await dbContext.Cards.Where(c => aceIDs.Contains(c.ACECardID)).ToListAsync();
                foreach (var card in cards)
                {
                    var dbCard = dbCards.FirstOrDefault(c => c.ACECardID == card.ACECardID);

                    if (dbCard == null)
                    {
                        // CardTypeID, MobileInvite and MobileEmail are set only when the card is
                        // first created. Existing cards keep their stored values for these three
                        // fields.
                        dbCard = new Card()
                        {
                            ACECardID = card.ACECardID,
                            CardID = Guid.NewGuid(),
                            CardTypeID = card.CardTypeID,
                            MobileInvite = card.MobileInvite,
                            MobileEmail = card.MobileEmail
                        };
                        dbContext.Add(dbCard);
                    }
                    // Number, both codes, variation, code length and type are refreshed from the
                    // input on every call, for new and existing cards alike.
                    dbCard.Number = card.Number;
                    dbCard.CODEDATA = card.CODEDATA;
                    dbCard.CODEDATA2 = card.CODEDATA2;
                    dbCard.AceCardVariation = card.AceCardVariation;
                    dbCard.CodeLength = card.CodeLength;
                    dbCard.AceCardType = card.AceCardType;

                    var personCard = person.PersonCards.FirstOrDefault(c => c.Card.ACECardID == card.ACECardID);

                    if (personCard == null)
                    {
                        personCard = new Data.Models.PersonCard()
                        {
                            CardID = dbCard.CardID,
                            CreationDate = DateTimeOffset.UtcNow,
                            PersonCardID = Guid.NewGuid(),
                            PersonID = personId,
                        };
                        dbContext.Add(personCard);
                    }

                    // Activation stamps the assignment time and user only for links that were
                    // inactive or newly created, which start with IsActive false.
                    if (!personCard.IsActive)
                    {
                        personCard.IsActive = true;
                        person.AssignmentLastCardTime = DateTimeOffset.Now;
                        person.AssignmentLastCardUserID = userID;
                    }
                }
                // Unlike ReAssignmentCardsAsync, this method always saves and stamps UpdateDate
                // once any card was given.
                person.UpdateDate = DateTimeOffset.UtcNow;
                await dbContext.SaveChangesAsync();
                return ResultModel<PersonShort>.SuccessModelResult(await dbContext.Persons.Where(v => v.PersonID == personId).ToPersonShort<PersonShort>().FirstOrDefaultAsync());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonShort>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.GetTitlesAsync"/>
        public async Task<ResultModel<IList<string>>> GetTitlesAsync()
        {
            try
            {
                // Returns the distinct non-empty titles of persons that are neither deleted nor
                // retention-processed. The order is whatever the database returns.
                return ResultModel<IList<string>>.SuccessModelResult(await dbContext.Persons.Where(v => !v.IsDelete && !v.WasAppliedRetentionPolicy && !string.IsNullOrEmpty(v.Title))
                    .Select(t => t.Title).Distinct().ToListAsync());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<IList<string>>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.BulkDeleteAsync(List{Guid}, string)"/>
        public async Task<ResultModel> BulkDeleteAsync(List<Guid> personIds, string userID)
        {
            try
            {
                // IDs that are missing, already deleted or retention-processed are skipped without
                // error, so repeating the call is harmless.
                var persons = await dbContext.Persons.Include(c => c.PersonCards).Where(p => personIds.Contains(p.PersonID) && !p.IsDelete && !p.WasAppliedRetentionPolicy).ToListAsync();
                for (int i = persons.Count - 1; i >= 0; i--)
                {
                    Data.Models.Person person = persons[i];

                    // The delete is soft: flags, user and timestamps are set and the row stays in
                    // the table.
                    person.IsDelete = true;
                    person.DeletedUserID = userID;
                    person.DeletedDate = DateTimeOffset.UtcNow;
                    person.UpdateDate = DateTimeOffset.UtcNow;

                    // If any card is active, every card of the person is set inactive, so a
                    // deleted person holds no active card.
                    if (person.PersonCards.Any(vv => vv.IsActive))
                        foreach (var card in person.PersonCards)
                            card.IsActive = false;
                }

                // SaveChangesAsync runs only when at least one person was loaded. An empty or
                // fully skipped ID list still returns success.
                if (persons.Count > 0)
                    await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.DeleteAsync(Guid, string)"/>
        public async Task<ResultModel> DeleteAsync(Guid personId, string userID)
        {
            try
            {
                // This lookup is synchronous and, unlike BulkDeleteAsync, also finds
                // retention-processed persons.
                var person = dbContext.Persons.Where(v => v.PersonID == personId).Include(c => c.PersonCards).FirstOrDefault();
                if (person == null)
                {
                    var constMsg = $"Person {personId} not found";
                    Logger.LogInformation(constMsg);
                    ResultModel result = ResultModel<Guid?>.FailureModelResult(ErrorCode.PersonNotFoundError, constMsg);
                    result.IsNotFound = true;
                    return result;
                }

                // A person already deleted returns success with nothing written, so the first
                // deletion's user and date are kept.
                if (person.IsDelete == false)
                {
                    person.IsDelete = true;
                    person.DeletedUserID = userID;
                    person.DeletedDate = DateTimeOffset.UtcNow;
                    person.UpdateDate = DateTimeOffset.UtcNow;

                    if (person.PersonCards.Any(vv => vv.IsActive))
                        foreach (var card in person.PersonCards)
                            card.IsActive = false;

                    await dbContext.SaveChangesAsync();
                }

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.ToBlacklistAsync(Guid, string, AcePersonShort)"/>
        public async Task<ResultModel<PersonShort>> ToBlacklistAsync(Guid personId, string reason, AcePersonShort user)
        {
            try
            {
                var person = await dbContext.Persons.Where(v => v.PersonID == personId).FirstOrDefaultAsync();

                if (person == null)
                {
                    var constMsg = $"Person {personId} not found";
                    Logger.LogInformation(constMsg);
                    ResultModel<PersonShort> result = ResultModel<PersonShort>.FailureModelResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }
                // Blacklist date and the blacklisting user are recorded only the first time.
                // Repeat calls keep the original values and only update the reason.
                if (person.IsBlacklist == false)
                {
                    person.IsBlacklist = true;
                    person.BlacklistDate = DateTimeOffset.UtcNow;
                    // With a null user both null parts become empty, so the stored full name is a
                    // single space and BlacklistedByUserID becomes null.
                    person.BlacklistedByUserFullName = user?.FirstName + " " + user?.LastName;
                    person.BlacklistedByUserID = user?.ACEPersonID;
                }
                person.BlacklistReason = reason;
                person.UpdateDate = DateTimeOffset.UtcNow;
                await dbContext.SaveChangesAsync();

                return ResultModel<PersonShort>.SuccessModelResult(PersonShort.AsPersonShort(person));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonShort>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.SaveACELockoutAsync"/>
        public async Task<ResultModel> SaveACELockoutAsync(Guid personID, string aceLockoutID)
        {
            try
            {
                // Only the ACE lockout ID is stored. UpdateDate is not changed, unlike the
                // blacklist methods.
                var person = await dbContext.Persons.Where(v => v.PersonID == personID).FirstOrDefaultAsync();
                if (person == null)
                {
                    var constMsg = $"Person {personID} not found";
                    Logger.LogInformation(constMsg);
                    ResultModel result = ResultModel.FailureResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }

                person.ACELockoutID = aceLockoutID;
                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        /// <inheritdoc cref="IPersonService.RemoveBlacklistAsync(Guid, string)"/>
        public async Task<ResultModel<PersonShort>> RemoveBlacklistAsync(Guid personId, string userID)
        {
            try
            {
                var person = await dbContext.Persons.Where(v => v.PersonID == personId).FirstOrDefaultAsync();

                if (person == null)
                {
                    var constMsg = $"Person {personId} not found";
                    Logger.LogInformation(constMsg);
                    ResultModel<PersonShort> result = ResultModel<PersonShort>.FailureModelResult(ErrorCode.PersonNotFoundError);
                    result.IsNotFound = true;
                    return result;
                }

                // Removing the blacklist clears the flag, the reason and the lockout ID.
                // BlacklistDate and the blacklisting user fields are left as they were.
                person.IsBlacklist = false;
                person.BlacklistReason = null;
                person.ACELockoutID = null;
                person.UpdateDate = DateTimeOffset.UtcNow;
                await dbContext.SaveChangesAsync();

                return ResultModel<PersonShort>.SuccessModelResult(PersonShort.AsPersonShort(person));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<PersonShort>.FailureModelResult(ErrorCode.InternalServerError, ex.Message);
            }
        }

        #region Private methods

        /// <summary>
        /// Create the IQueryable that will return a query to filter and sort the people table.
        /// </summary>
        /// <param name="filter">Filter to be applied to the data.</param>
        /// <returns>IQueryable query.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private IQueryable<Data.Models.Person> GetFilterControlPerson(FilterControlPerson filter)
        {
            // Public callers replace a null filter before calling, so this throw only guards other
            // callers.
            if (filter is null)
            {
                throw new ArgumentNullException(nameof(filter));
            }
            // The conditions are collected as expression trees so GetDataByExpressions can turn
            // them into the database query.
            var listCondition = new List<System.Linq.Expressions.Expression<Func<Data.Models.Person, bool>>>();
            if (!string.IsNullOrWhiteSpace(filter.Search))
            {
                // The trimmed search text is written back into the caller's filter object.
                filter.Search = filter.Search.Trim();
                var separator = " ";
                // The search text can match a whole name in either "LAST FIRST PATRONYMIC" or
                // "FIRST LAST PATRONYMIC" order, or a substring of any listed text field. Card
                // numbers are the exception: a card matches only when its number equals the search
                // text exactly, because Contains here tests membership in the number list.
                listCondition.Add(n =>
                  (((n.LastName ?? "") + separator + (n.FirstName ?? "") + separator + (n.Patronymic ?? "")).Contains(filter.Search) ||
                  (((n.FirstName ?? "") + separator + (n.LastName ?? "") + separator + (n.Patronymic ?? "")).Contains(filter.Search)) ||
                  n.LastName.Contains(filter.Search) ||
                  n.FirstName.Contains(filter.Search) ||
                  n.Email.Contains(filter.Search) ||
                  n.Department.Contains(filter.Search) ||
                  n.Position.Contains(filter.Search) ||
                  n.CompanyName.Contains(filter.Search) ||
                  n.PersonCards.Select(s => s.Card.Number).Contains(filter.Search) ||
                  n.PhoneMobile.Contains(filter.Search) ||
                  n.CarLicenceNumber.Contains(filter.Search) ||
                  n.City.Contains(filter.Search) ||
                  n.Country.Contains(filter.Search) ||
                  n.StreetHouseNo.Contains(filter.Search) ||
                  n.Title.Contains(filter.Search) ||
                  n.ZipCode.Contains(filter.Search) ||
                  n.Notes.Contains(filter.Search) ||
                  n.PersNo.Contains(filter.Search) ||
                  n.Manager.Contains(filter.Search) ||
                  n.OfficeAssistant.Contains(filter.Search) ||
                  n.PersClassName.Contains(filter.Search)));
            }
            // Soft-deleted persons are always excluded from the list and from exports, whether or
            // not a search was given.
            listCondition.Add(n => n.IsDelete == false);
            // Tracking is turned off on the base query, so list and export results are read-only
            // snapshots.
            var persons = dbContext.GetDataByExpressions<Data.Models.Person>(listCondition).AsNoTracking();
            // Latest sort overrides SortFieldName and shows the most recently updated persons
            // first.
            if (filter.IsLatestSort)
            {
                persons = persons.OrderByDescending(d => d.UpdateDate);
            }
            else
            {
                // Field names are matched case-insensitively. A null or unknown name falls to the
                // default ordering by newest CreationDate.
                switch (filter.SortFieldName?.ToLower())
                {
                    case "status":
                        // DirectSorting means descending for status, cardnumbers and lastaccess,
                        // but ascending for name, companyname, email, department and position.
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderByDescending(d => d.StatusInOutID);
                        }
                        else
                        {
                            persons = persons.OrderBy(d => d.StatusInOutID);
                        }
                        break;
                    case "name":
                        if (filter.DirectSorting)
                        {
                            // Persons without a first name sort as an empty string, so they come
                            // first in ascending order. LastName breaks ties.
                            persons = persons.OrderBy(d => d.FirstName ?? "").ThenBy(d => d.LastName);
                        }
                        else
                        {
                            persons = persons.OrderByDescending(d => d.FirstName ?? "").ThenByDescending(d => d.LastName);
                        }
                        break;
                    case "cardnumbers":
                        if (filter.DirectSorting)
                        {
                            // Each person is ranked by the number of one active card, chosen by
                            // the subquery without its own ordering. Persons with no active card
                            // get a null key.
                            persons = persons.OrderByDescending(d => d.PersonCards.Where(c => c.IsActive).Select(c => c.Card.Number).FirstOrDefault());
                        }
                        else
                        {
                            persons = persons.OrderBy(d => d.PersonCards.Where(c => c.IsActive).Select(c => c.Card.Number).FirstOrDefault());
                        }
                        break;
                    case "lastaccess":
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderByDescending(d => d.LastAccess);
                        }
                        else
                        {
                            persons = persons.OrderBy(d => d.LastAccess);
                        }
                        break;
                    case "companyname":
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderBy(d => d.CompanyName);
                        }
                        else
                        {
                            persons = persons.OrderByDescending(d => d.CompanyName);
                        }
                        break;
                    case "email":
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderBy(d => d.Email);
                        }
                        else
                        {
                            persons = persons.OrderByDescending(d => d.Email);
                        }
                        break;
                    case "department":
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderBy(d => d.Department);
                        }
                        else
                        {
                            persons = persons.OrderByDescending(d => d.Department);
                        }
                        break;
                    case "position":
                        if (filter.DirectSorting)
                        {
                            persons = persons.OrderBy(d => d.Position);
                        }
                        else
                        {
                            persons = persons.OrderByDescending(d => d.Position);
                        }
                        break;
                    default:
                        persons = persons.OrderByDescending(d => d.CreationDate);
                        break;
                }
            }
            return persons;
        }
        #endregion

        /// <summary>
        /// The returned stream wraps a provider built over the filtered query. The query is not run
        /// here, and reading happens through ExportStream. Unlike the other public methods,
        /// exceptions are not caught.
        /// </summary>
        public Stream ExportPersons(FilterControlPerson filter, Dictionary<string, ConfigurationSystemByGroup> fieldAccess,
            Tuple<string, string> dateTimeTemplates, CultureInfo cultureInfo, int browserOffset,
            Type resourcesType, ExportEnum exportType, CancellationToken cancellationToken)
        {
            // The browser offset is given in minutes. For example, 120 becomes a +02:00 TimeSpan
            // used to shift DateTimeOffset values.
            var offset = new TimeSpan(0, browserOffset, 0);

            // Export uses the same filter and sort as the paged list, including the exclusion of
            // soft-deleted persons.
            IQueryable<Data.Models.Person> query = GetFilterControlPerson(filter ?? new FilterControlPerson());

            // Column headers and gender names are looked up in this resource type for the given
            // culture.
            var resourceManager = new ResourceManager(resourcesType);

            // Each export field is paired with its field-access entry by key. Fields with a null
            // key are always kept. Others are kept only when their entry's value is "1". A key
            // missing from fieldAccess yields a default pair whose Value is null, so that column
            // is dropped.
            var allowedFields = _exportFields
                .GroupJoin(fieldAccess, e => e.ConfigurationName, c => c.Key, (left, right) => new { Export = left, Config = right.FirstOrDefault() })
                .Where(a => a.Export.ConfigurationName == null || a.Config.Value?.Value == "1")
                .Select(a => a.Export);

            // The base settings are copied into each format-specific configuration below. A header
            // falls back to the raw field name when the resource has no entry for it.
            ExportConfiguration baseConfiguration = new ExportConfiguration
            {
                MaxSourceRowCount = 10000,
                IncludedFields = allowedFields.Select(e => e.Name),
                AllowHeaderRow = true,
                GetHeader = name => resourceManager.GetString(name, cultureInfo) ?? name,
                ConvertFieldValueToString = (obj, propertyInfo) =>
                {
                    // Null values become empty cells before any type check.
                    if (obj is null)
                        return string.Empty;

                    // Item1 of the tuple is the date-only format and Item2 is the date-time
                    // format.
                    var (dateFormat, dateTimeFormat) = dateTimeTemplates;

                    switch (propertyInfo.Name)
                    {
                        // Gender arrives as an int and is turned into a name, then translated
                        // through the resources. An empty name gives an empty cell.
                        case "Gender":
                            int genderId = (int)obj;
                            string genderName = genderId.GetGenderName();
                            if (genderName != string.Empty)
                                return resourceManager.GetString(genderName, cultureInfo)!;
                            else
                                return string.Empty;
                        // DateOfBirth is written with the date-only format in invariant culture
                        // and no offset shift. The case matches by the entity's property name, so
                        // the export property must keep that name.
                        case nameof(Data.Models.Person.DateOfBirth):
                            {
                                DateTime time = (DateTime)obj;

                                return time.ToString(dateFormat, CultureInfo.InvariantCulture);
                            }
                    }

                    // Nullable properties are unwrapped so that DateTime? and DateTimeOffset?
                    // columns are formatted like their plain types.
                    var type = propertyInfo.PropertyType;
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                        type = type.GetGenericArguments()[0];

                    // Other DateTime values use the date-time format unshifted. DateTimeOffset
                    // values are first moved to the browser offset. Everything else uses ToString.
                    switch (type.Name)
                    {
                        case nameof(DateTime):
                            return ((DateTime)obj).ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        case nameof(DateTimeOffset):
                            DateTimeOffset dateTimeOffset = ((DateTimeOffset)obj).ToOffset(offset);
                            return dateTimeOffset.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                        default:
                            return obj.ToString()!;
                    }
                }
            };

            // Each format projects the same query to PersonExport. Excel writes to a sheet named
            // "Persons". Semicolon CSV uses the default CSV configuration. Comma CSV sets a comma
            // separator and treats quote, CR, LF and comma as special characters.
            IExportSourceProvider result = null!;

            switch (exportType)
            {
                case ExportEnum.ExportToExcel:
                    System.Linq.IQueryable<PersonExport> persons = query.AsNoTracking().ToPersonFull<PersonExport>().AsQueryable<PersonExport>();
                    result = new ExcelExportSourceProvider<PersonExport>(persons, cancellationToken, new ExcelExportConfiguration(baseConfiguration) { SheetName = "Persons" });
                    break;
                case ExportEnum.ExportToCSVSemicolonDelimited:
                    System.Linq.IQueryable<PersonExport> persons1 = query.AsNoTracking().ToPersonFull<PersonExport>().AsQueryable<PersonExport>();
                    result = new CsvExportSourceProvider<PersonExport>(persons1, cancellationToken, new CsvExportConfiguration(baseConfiguration));
                    break;
                case ExportEnum.ExportToCSVCommaDelimited:
                    System.Linq.IQueryable<PersonExport> personsS2 = query.AsNoTracking().ToPersonFull<PersonExport>().AsQueryable<PersonExport>();
                    result = new CsvExportSourceProvider<PersonExport>(personsS2, cancellationToken, new CsvExportConfiguration(baseConfiguration) { SpecialCharacters = new char[] { '"', '\r', '\n', ',' }, FieldSeparator = ',' });
                    break;
            }
            // The provider chosen by the switch is wrapped in an ExportStream that the caller
            // reads.
            return new ExportStream(result);
        }
        /// <summary>
        /// Holds an export property name and the field-access key that allows it. A null key makes
        /// the column always allowed.
        /// </summary>
        private class ExportField
        {
            public string Name { get; private set; }
            public string ConfigurationName { get; private set; }
            public ExportField(string name, string configurationName)
            {
                Name = name;
                ConfigurationName = configurationName;
            }
        }
    }
}
