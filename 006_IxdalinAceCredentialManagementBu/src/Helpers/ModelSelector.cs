/*
 * Maps stored person records into person view models as query projections, and turns an SMTP test
 * option into a client option. The two person methods extend IQueryable<Person> by only adding a
 * Select, so nothing runs until the caller enumerates the query, and the query provider translates
 * the mapping into the query itself. The short form carries list-level fields, while the full form
 * adds contact, address, photo, blacklist and authorization data. The SMTP mapping is a plain
 * in-memory copy that involves no query.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore.Query;
using System.Linq.Expressions;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    /// <summary>
    /// Static holder for the extension methods, so callers chain these mappings directly onto a
    /// query or an option object.
    /// </summary>
    public static class ModelSelector
    {
        /// <summary>
        /// Generic over T with a new() constraint, so a caller can project into any subclass of
        /// PersonShort; the constraint is what lets the lambda construct T directly.
        /// </summary>
        public static IQueryable<T> ToPersonShort<T>(this IQueryable<Person> items) where T : PersonShort, new()
        {
            // Cards keeps only the PersonCards links whose IsActive is true. Each card is built
            // from the linked Card, with CardTypeID cast to CardTypeEnum, so a person with no
            // active links gets an empty sequence rather than an error.
            return items.Select(vv => new T
            {
                PersonID = vv.PersonID,
                ACEPersonID = vv.ACEPersonID,
                FirstName = vv.FirstName,
                LastName = vv.LastName,
                PersClassID = vv.PersClassID,
                PersClassName = vv.PersClassName,
                Patronymic = vv.Patronymic,
                Email = vv.Email,
                Department = vv.Department,
                Position = vv.Position,
                CompanyName = vv.CompanyName,
                LastAccess = vv.LastAccess,
                PersNo = vv.PersNo,
                ACELockoutID = vv.ACELockoutID,
                IsBlacklist = vv.IsBlacklist,
                BlacklistReason = vv.BlacklistReason,
                Cards = vv.PersonCards.Where(c => c.IsActive)
                            .Select(c => new Models.Persons.PersonCard(c.Card.Number, c.Card.CODEDATA, c.Card.CODEDATA2, (Enums.CardTypeEnum)c.Card.CardTypeID, c.Card.AceCardType, c.Card.AceCardVariation, c.Card.CodeLength)) ?? new Models.Persons.PersonCard[] { },
                IsDelete = vv.IsDelete,
                WasAppliedRetentionPolicy = vv.WasAppliedRetentionPolicy,
                ACECompanyID = vv.ACECompanyID,
                UpdateDate = vv.UpdateDate,
            });
        }
        /// <summary>
        /// Follows the same pattern as ToPersonShort but fills PersonFull's wider field set, adding
        /// dates, address, manager and blacklist details.
        /// </summary>
        public static IQueryable<T> ToPersonFull<T>(this IQueryable<Person> items) where T : PersonFull, new()
        {
            // Photo is built only when PhotoID is set and is null otherwise, so the Photo
            // navigation is read just for people who have one. Active cards here also carry
            // ACECardID, and every PersonAuthorizations row becomes an AceAuthorization holding
            // its ID, name and description.
            return items.Select(vv => new T
            {
                PersonID = vv.PersonID,
                ACEPersonID = vv.ACEPersonID,
                FirstName = vv.FirstName,
                LastName = vv.LastName,
                PersClassID = vv.PersClassID,
                PersClassName = vv.PersClassName,
                Patronymic = vv.Patronymic,
                ACECompanyID = vv.ACECompanyID,
                CompanyName = vv.CompanyName,
                PhoneMobile = vv.PhoneMobile,
                Email = vv.Email,
                DateOfBirth = vv.DateOfBirth,
                CarLicenceNumber = vv.CarLicenceNumber,
                City = vv.City,
                Country = vv.Country,
                GenderID = vv.GenderID,
                StreetHouseNo = vv.StreetHouseNo,
                Title = vv.Title,
                ZipCode = vv.ZipCode,
                Notes = vv.Notes,
                Department = vv.Department,
                PersNo = vv.PersNo,
                Position = vv.Position,
                Manager = vv.Manager,
                OfficeAssistant = vv.OfficeAssistant,
                LastAccess = vv.LastAccess,
                StatusInOutID = vv.StatusInOutID,
                CreationDate = vv.CreationDate,
                UpdateDate = vv.UpdateDate,
                ACELockoutID = vv.ACELockoutID,
                IsBlacklist = vv.IsBlacklist,
                BlacklistDate = vv.BlacklistDate,
                BlacklistedByUserFullName = vv.BlacklistedByUserFullName,
                BlacklistReason = vv.BlacklistReason ?? vv.BlacklistReason,
                Photo = vv.PhotoID != null ? new Models.Files.FileData(vv.Photo.FileID, vv.Photo.OriginalName, vv.Photo.ExpirationDate) : null,
                Cards = vv.PersonCards.Where(c => c.IsActive)
                            .Select(c => new Models.Persons.PersonCard(c.Card.Number, c.Card.CODEDATA, c.Card.CODEDATA2, (Enums.CardTypeEnum)c.Card.CardTypeID, c.Card.AceCardType, c.Card.AceCardVariation, c.Card.CodeLength) { ACECardID = c.Card.ACECardID }) ?? new Models.Persons.PersonCard[] { },
                IsDelete = vv.IsDelete,
                WasAppliedRetentionPolicy = vv.WasAppliedRetentionPolicy,
                AuthFrom = vv.AuthFrom,
                AuthUntil = vv.AuthUntil,
                Authorizations = vv.PersonAuthorizations.Select(c => new AceAuthorization
                {
                    AuthorizationID = c.AuthorizationID,
                    Name = c.Name,
                    Description = c.Description,
                }),
                ACEUpdateDate = vv.ACEUpdateDate
            });
        }
        /// <summary>
        /// Copies seven connection settings from the test option into a new SmtpClientOption, so a
        /// setting that was tested can be used as the client configuration.
        /// </summary>
        public static SmtpClientOption ToSmtpClientOption(this SmtpClientTestOption item)
        {
            // Password is copied together with IsPasswordExplicit, so the result keeps the same
            // password flag as the test option it came from.
            return new SmtpClientOption
            {
                Password = item.Password,
                Port = item.Port,
                SecureSocketOption = item.SecureSocketOption,
                Sender = item.Sender,
                Server = item.Server,
                UserName = item.UserName,
                IsPasswordExplicit = item.IsPasswordExplicit,
            };
        }
    }
}
