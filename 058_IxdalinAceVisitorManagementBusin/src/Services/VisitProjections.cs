using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using VisitCard = Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits.VisitCard;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Projections of stored visits (with their visitor and cards) into the visit models that the service returns.
    /// They run as part of the database query. Cards are the visit's active cards; temporary cards are marked IsTempCard.
    /// </summary>
    public static class VisitProjections
    {
        public static IQueryable<VisitShort> ToVisitShort(this IQueryable<Visit> visits) => visits.ToVisitShort<VisitShort>();

        public static IQueryable<T> ToVisitShort<T>(this IQueryable<Visit> visits) where T : VisitShort, new()
        {
            return visits.Select(v => new T
            {
                VisitID = v.VisitID,
                StatusInOutID = v.StatusInOutID,
                StatusApproveID = v.StatusApproveID,
                LastName = v.Visitor.LastName,
                FirstName = v.Visitor.FirstName,
                Patronymic = v.Visitor.Patronymic,
                ACEHostPersonID = v.ACEHostPersonID,
                HostLastName = v.HostLastName,
                HostFirstName = v.HostFirstName,
                HostEmail = v.HostEmail,
                Email = v.Visitor.Email,
                ExpArrivalOffset = v.ExpArrival,
                ExpDepartureOffset = v.ExpDeparture,
                Arrival = v.Arrival,
                Departure = v.Departure,
                AuthUntil = v.AuthUntil,
                AuthFrom = v.AuthFrom,
                Cards = v.VisitCards.Where(c => c.IsActive).Select(c => new VisitCard
                {
                    CardNumber = c.Card.Number, CodeData = c.Card.CODEDATA, CodeData2 = c.Card.CODEDATA2, CardTypeID = c.Card.CardTypeID,
                    MobileInvite = c.Card.MobileInvite, MobileEmail = c.Card.MobileEmail, ACECardID = c.Card.ACECardID
                }).ToList(),
                TempCards = v.TempCards.Select(c => new VisitCard
                {
                    CardNumber = c.Card.Number, CodeData = c.Card.CODEDATA, CodeData2 = c.Card.CODEDATA2, CardTypeID = c.Card.CardTypeID,
                    MobileInvite = c.Card.MobileInvite, MobileEmail = c.Card.MobileEmail, ACECardID = c.Card.ACECardID, IsTempCard = true
                }).ToList(),
                Reason = v.Reason,
                IsBlacklist = v.Visitor.IsBlacklist,
                BlacklistReason = v.Visitor.BlacklistReason,
                IsBlacklistVisitor = v.Visitor.IsBlacklist,
                WasAppliedRetentionPolicy = v.WasAppliedRetentionPolicy,
                IsDelete = v.IsDelete,
                VisitorID = v.VisitorID,
                ACELockoutID = v.Visitor.ACELockoutID,
                VisitorUniqueID = v.Visitor.UniqueID,
                CompanyName = v.Visitor.CompanyName,
                ACEVisitorID = v.Visitor.ACEVisitorID,
                WrongFillData = v.WrongFillData,
                AdvancedAccessNeeded = v.AdvancedAccessNeeded,
                ActiveVisitID = v.Visitor.ActiveVisitID,
                AssignmentLastCardTime = v.AssignmentLastCardTime,
            });
        }

        public static IQueryable<VisitFull> ToVisitFull(this IQueryable<Visit> visits) => visits.ToVisitFull<VisitFull>();

        public static IQueryable<T> ToVisitFull<T>(this IQueryable<Visit> visits) where T : VisitFull, new()
        {
            return visits.Select(v => new T
            {
                VisitID = v.VisitID,
                StatusInOutID = v.StatusInOutID,
                StatusApproveID = v.StatusApproveID,
                LastName = v.Visitor.LastName,
                FirstName = v.Visitor.FirstName,
                Patronymic = v.Visitor.Patronymic,
                ACEHostPersonID = v.ACEHostPersonID,
                HostLastName = v.HostLastName,
                HostFirstName = v.HostFirstName,
                HostEmail = v.HostEmail,
                Email = v.Visitor.Email,
                ExpArrivalOffset = v.ExpArrival,
                ExpDepartureOffset = v.ExpDeparture,
                Arrival = v.Arrival,
                Departure = v.Departure,
                AuthUntil = v.AuthUntil,
                AuthFrom = v.AuthFrom,
                Cards = v.VisitCards.Where(c => c.IsActive).Select(c => new VisitCard
                {
                    CardNumber = c.Card.Number, CodeData = c.Card.CODEDATA, CodeData2 = c.Card.CODEDATA2, CardTypeID = c.Card.CardTypeID,
                    MobileInvite = c.Card.MobileInvite, MobileEmail = c.Card.MobileEmail, ACECardID = c.Card.ACECardID
                }).ToList(),
                TempCards = v.TempCards.Select(c => new VisitCard
                {
                    CardNumber = c.Card.Number, CodeData = c.Card.CODEDATA, CodeData2 = c.Card.CODEDATA2, CardTypeID = c.Card.CardTypeID,
                    MobileInvite = c.Card.MobileInvite, MobileEmail = c.Card.MobileEmail, ACECardID = c.Card.ACECardID, IsTempCard = true
                }).ToList(),
                Reason = v.Reason,
                IsBlacklist = v.Visitor.IsBlacklist,
                BlacklistReason = v.Visitor.BlacklistReason,
                IsBlacklistVisitor = v.Visitor.IsBlacklist,
                WasAppliedRetentionPolicy = v.WasAppliedRetentionPolicy,
                IsDelete = v.IsDelete,
                VisitorID = v.VisitorID,
                ACELockoutID = v.Visitor.ACELockoutID,
                VisitorUniqueID = v.Visitor.UniqueID,
                CompanyName = v.Visitor.CompanyName,
                ACEVisitorID = v.Visitor.ACEVisitorID,
                WrongFillData = v.WrongFillData,
                AdvancedAccessNeeded = v.AdvancedAccessNeeded,
                ActiveVisitID = v.Visitor.ActiveVisitID,
                AssignmentLastCardTime = v.AssignmentLastCardTime,
                VisitorClassName = v.VisitorClassName,
                VisitorClassID = v.VisitorClassID,
                AttendantFirstName = v.AttendantFirstName,
                AttendantLastName = v.AttendantLastName,
                ACEAttendantPersonID = v.ACEAttendantPersonID,
                NotedArrivalOffset = v.NotedArrival,
                NotedDepartureOffset = v.NotedDeparture,
                ExtendedDoorOpeningTimes = v.ExtOpenTime,
                Location = v.Location,
                Baggage = v.Baggage,
                VisitNotes = v.Notes,
                IsCheckInWithoutCard = v.IsCheckInWithoutCard,
                DocumentTypeID = v.Visitor.DocumentTypeID,
                DocumentOtherName = v.Visitor.DocumentOtherName,
                DocumentNumber = v.Visitor.DocumentNumber,
                DocumentDateOfIssue = v.Visitor.DocumentDateOfIssue,
                DocumentDateOfExpiry = v.Visitor.DocumentDateOfExpiry,
                Nationality = v.Visitor.Nationality,
                Title = v.Visitor.Title,
                GenderID = v.Visitor.GenderID,
                DateOfBirth = v.Visitor.DateOfBirth,
                CarLicenceNumber = v.Visitor.CarLicenceNumber,
                StreetHouseNo = v.Visitor.StreetHouseNo,
                ZipCode = v.Visitor.ZipCode,
                City = v.Visitor.City,
                Country = v.Visitor.Country,
                PhoneMobile = v.Visitor.PhoneMobile,
                Photo = v.Visitor.PhotoID == null ? null : new FileData
                {
                    FileID = v.Visitor.Photo.FileID, FileName = v.Visitor.Photo.OriginalName, ContentType = v.Visitor.Photo.ContentType,
                    Comment = v.Visitor.Photo.Comment, ExpirationDate = v.Visitor.Photo.ExpirationDate, FileValue = v.Visitor.Photo.FileValue
                },
                BlacklistedByUserFullName = v.Visitor.BlacklistedByUserFullName,
                BlacklistDate = v.Visitor.BlacklistDate,
                IsExemptBlacklist = v.IsExemptBlacklist,
                VisitorNotes = v.Visitor.Notes,
                NdaSigned = v.NdaSigned,
                TermsOfUseSigned = v.TermsOfUseSigned,
                NdaSignedExpirationDate = v.NdaSignedExpirationDate,
                TermsOfUseSignedExpirationDate = v.TermsOfUseSignedExpirationDate,
                VisitorHost = v.VisitorHost,
                HideVisitorHostIndication = v.HideVisitorHostIndication,
                SentEmailToHostAboutCheckIn = v.SentEmailToHostAboutCheckIn,
            });
        }
    }
}
