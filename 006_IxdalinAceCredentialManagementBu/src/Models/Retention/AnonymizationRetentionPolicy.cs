/*
 * Applies a data retention policy to persons and cards in the credential database in three
 * separate passes. ClearDataAsync picks soft-deleted persons that have not yet been processed and
 * whose last update is older than the cutoff. It asks the ACE service which of their ACE IDs may
 * be cleaned, then masks the personal fields of the confirmed persons. DeleteDataAsync later
 * removes deleted or masked persons whose DeletedDate is past the cutoff, together with their card
 * and authorization links. DeleteCardAsync removes cards whose person links are all stale, and
 * each pass logs exceptions rather than throwing them.
 */
using System.Linq.Expressions;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Retention;

public class AnonymizationRetentionPolicy : IRetentionPolicy
{
    protected readonly ILogger<AnonymizationRetentionPolicy> Logger;
    private readonly CMContext dbContext;

    private readonly IAceService AceService;

    public AnonymizationRetentionPolicy(ILogger<AnonymizationRetentionPolicy> logger, CMContext db, IAceService aceService)
    {
        Logger = logger;
        AceService = aceService;
        dbContext = db;
    }

    public async Task<int> ClearDataAsync(int retentionPeriodDays)
    {
        var numberOfClearData = 0;
        try
        {
            // The cutoff is now minus the retention period. For example, with 30 days, a person
            // updated 31 days ago qualifies and one updated 29 days ago does not. A negative
            // period moves the cutoff into the future.
            var date = DateTime.UtcNow.AddDays(-retentionPeriodDays);
            var personIDs = await dbContext.Persons
                .Where(v => v.WasAppliedRetentionPolicy == false && v.IsDelete 
                                                                 && v.UpdateDate < date)
                .Select(v => new {v.PersonID, v.ACEPersonID})
                .Distinct().ToListAsync();
            if (personIDs.Count > 0)
            {
                Logger.LogTrace($"Found {personIDs.Count} candidates for cleaning");

                // Only distinct ACE IDs are sent, with the same cutoff. The returned Model is
                // treated as the ACE IDs cleared for anonymization, and any result other than OK
                // leaves every person untouched.
                var personACEs = await AceService.CheckAndDeleteDataRetentionAsync(personIDs.Select(v => v.ACEPersonID).Distinct().ToList(), date, "system worker");
                if (personACEs.ResultCode == Common.Enums.ResultCode.OK)
                {
                    Logger.LogTrace($"Found {personACEs.Model.Count} persons to clean from AMS/BIS");
                    // Maps confirmed ACE IDs back to local PersonIDs, so several local persons
                    // sharing one ACE ID are all included.
                    var persons = personIDs.Where(v => personACEs.Model.Contains(v.ACEPersonID)).Select(v => v.PersonID).Distinct().ToList();
                    if (persons.Any())
                    {
                        numberOfClearData = await Anonymization(persons);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
        }

        return numberOfClearData;
    }

    private async Task<int> Anonymization(List<Guid> personIDs)
    {
        int numberOfClearData = 0;
        var anonymizationValue = "****";
        // The entities are loaded tracked, so the field edits below are persisted by the single
        // SaveChangesAsync after the loop.
        var persons = await dbContext.Persons.Where(v => personIDs.Contains(v.PersonID)).ToListAsync();
        foreach (var item in persons)
        {
            Logger.LogTrace($"Cleaning personID: {item.PersonID}");
            // The flag stops ClearDataAsync from picking this person again and makes the person a
            // candidate for DeleteDataAsync. An existing DeletedDate is kept, and only a missing
            // one is set to now, which starts the deletion countdown.
            item.WasAppliedRetentionPolicy = true;
            item.DeletedDate ??= DateTimeOffset.UtcNow;
            //Anonymizacja
            item.LastName = anonymizationValue;
            if (!string.IsNullOrEmpty(item.FirstName))
            {
                item.FirstName = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Patronymic))
            {
                item.Patronymic = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.StreetHouseNo))
            {
                item.StreetHouseNo = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.ZipCode))
            {
                item.ZipCode = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.City))
            {
                item.City = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Country))
            {
                item.Country = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.PhoneMobile))
            {
                item.PhoneMobile = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Email))
            {
                item.Email = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.CarLicenceNumber))
            {
                item.CarLicenceNumber = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Title))
            {
                item.Title = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.CompanyName))
            {
                item.CompanyName = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Department))
            {
                item.Department = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Position))
            {
                item.Position = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.OfficeAssistant))
            {
                item.OfficeAssistant = anonymizationValue;
            }
            if (!string.IsNullOrEmpty(item.Manager))
            {
                item.Manager = anonymizationValue;
            }
            // Gender, photo reference and birth date cannot hold the mask string, so they are
            // cleared to null instead.
            item.GenderID = null;
            if (item.PhotoID != null)
            {
                item.PhotoID = null;
            }

            if (item.DateOfBirth != null)
            {
                item.DateOfBirth = null;
            }
            numberOfClearData++;
        }
        await dbContext.SaveChangesAsync();
        return numberOfClearData;
    }

    public async Task<int> DeleteDataAsync(int retentionPeriodDays)
    {
        int numberOfClearData = 0;
        try
        {
            var date = DateTime.UtcNow.AddDays(-retentionPeriodDays);
            // The links are included so they can be removed explicitly in the same save as the
            // persons. A person matches whether it was soft-deleted or already masked, as long as
            // its DeletedDate is before the cutoff.
            var persons = await dbContext.Persons
                .Include(v => v.PersonCards).Include(v => v.PersonAuthorizations)
                .Where(v => (v.IsDelete || v.WasAppliedRetentionPolicy) &&
                            v.DeletedDate < date).AsSingleQuery().ToListAsync();
            Logger.LogTrace("Found persons to delete: {PersonsCount}", persons.Count);
            // The count is added before the save, so it reflects the persons found rather than the
            // rows confirmed deleted.
            numberOfClearData += persons.Count;
            if (persons.Count > 0)
            {
                dbContext.PersonCards.RemoveRange(persons.SelectMany(vv => vv.PersonCards));
                dbContext.PersonAuthorizations.RemoveRange(persons.SelectMany(vv => vv.PersonAuthorizations));
                dbContext.Persons.RemoveRange(persons);
                await dbContext.SaveChangesAsync();
            }

        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
        }

        return numberOfClearData;
    }

    public async Task<int> DeleteCardAsync(int retentionPeriodDays)
    {
        int numberOfClearData = 0;
        try
        {
            var date = DateTime.UtcNow.AddDays(-retentionPeriodDays);
            // Cards without any person link are never selected. A card is selected only when none
            // of its links is active or created after the cutoff. With 30 days, inactive links
            // created 40 and 10 days ago keep the card.
            var cards = await dbContext.Cards.Include(vc => vc.PersonCards)
                .Where(c => c.PersonCards.Count > 0 && 
                            !c.PersonCards.Any(vc => vc.IsActive || vc.CreationDate > date)).ToListAsync();
            Logger.LogTrace("Found cards to delete: {CardsCount}", cards.Count);
            if (cards.Count > 0)
            {
                numberOfClearData += cards.Count;
                // Link rows are removed along with their cards and written in one
                // SaveChangesAsync.
                dbContext.PersonCards.RemoveRange(cards.SelectMany(vv => vv.PersonCards));
                dbContext.Cards.RemoveRange(cards);
                await dbContext.SaveChangesAsync();
            }

        }
        catch (Exception e)
        {
            Logger.LogError(e, e.Message);
        }

        return numberOfClearData;
    }


}
