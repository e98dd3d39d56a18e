/*
 * Builds a VisitFull view of a visitor from an incoming AceVisitor record and adds data from the
 * local database when a matching visitor row exists. The incoming personal and identity-document
 * fields are copied first. The local visitor is then looked up by ACE ID or by unique ID. If a row
 * is found, blacklist state, the photo and signature flags from the latest live visit, and the
 * visitor's unexpired files grouped by document type are added; otherwise the blacklist details
 * are taken from the incoming record. Exceptions are logged and returned as a failure result
 * instead of propagating.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using File = Ixdalin.Ace.VisitorManagement.Data.Models.File;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Extensions.Options;
using System.Data;
using DocumentFormat.OpenXml.Office2010.ExcelAc;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Microsoft.EntityFrameworkCore.Storage;
using Org.BouncyCastle.Cms;
using System.Linq.Expressions;
using System.Linq;
using System.Collections.Concurrent;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Org.BouncyCastle.Tls;
using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Builder;
using System.Security.Claims;
using Newtonsoft.Json;
using System.Drawing.Printing;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        public async Task<ResultModel<VisitFull>> GetVisitorAsync(AceVisitor aceVisitor)
        {
            try
            {
                // Captured once so every file-expiry comparison in the document query uses the
                // same instant.
                var now = DateTimeOffset.UtcNow;

                // Cards and TempCards are set to empty lists and are not filled anywhere in this
                // method.
                var visitFull = new VisitFull
                {
                    ACEVisitorID = aceVisitor.ACEVisitorID,
                    CompanyName = aceVisitor.CompanyName,
                    CarLicenceNumber = aceVisitor.CarLicenceNumber,
                    City = aceVisitor.City,
                    Country = aceVisitor.Country,
                    StreetHouseNo = aceVisitor.StreetHouseNo,
                    GenderID = aceVisitor.GenderID,
                    DateOfBirth = aceVisitor.DateOfBirth,
                    Email = aceVisitor.Email,
                    FirstName = aceVisitor.FirstName,
                    LastName = aceVisitor.LastName,
                    Patronymic = aceVisitor.Patronymic,
                    ZipCode = aceVisitor.ZipCode,
                    Title = aceVisitor.Title,
                    PhoneMobile = aceVisitor.PhoneMobile,
                    Nationality = aceVisitor.Nationality,
                    DocumentTypeID = aceVisitor.DocumentTypeID,
                    DocumentOtherName = aceVisitor.DocumentOtherName,
                    DocumentNumber = aceVisitor.DocumentNumber,
                    DocumentDateOfExpiry = aceVisitor.DocumentDateOfExpiry,
                    DocumentDateOfIssue = aceVisitor.DocumentDateOfIssue,
                    Cards = new System.Collections.Generic.List<Models.Visits.VisitCard>(),
                    TempCards = new System.Collections.Generic.List<Models.Visits.VisitCard>(),
                    VisitorNotes = aceVisitor.Notes
                };

                // Each clause applies only when its ID is non-empty, so if both incoming IDs are
                // empty no row can match and the else branch runs. If the two IDs match different
                // rows, FirstOrDefaultAsync has no ordering to choose between them. Only the
                // listed columns are loaded.
                var visitor = await dbContext.Visitors.Where(v =>
                (
                !string.IsNullOrEmpty(aceVisitor.ACEVisitorID) &&
                aceVisitor.ACEVisitorID == v.ACEVisitorID
                ) ||
                (
                !string.IsNullOrEmpty(aceVisitor.VisitorUniqueID) &&
                aceVisitor.VisitorUniqueID == v.UniqueID
                ))
                .Select(vv => new
                {
                    vv.VisitorID,
                    vv.ACEVisitorID,
                    vv.ActiveVisitID,
                    vv.UniqueID,
                    vv.IsBlacklist,
                    vv.BlacklistDate,
                    vv.BlacklistedByUserFullName,
                    vv.BlacklistReason
                }).FirstOrDefaultAsync();

                if (visitor != null)
                {
                    // Identity and blacklist values from the local row replace the incoming
                    // record's values; the incoming blacklist fields are not used in this branch.
                    visitFull.VisitorID = visitor.VisitorID;
                    visitFull.VisitorUniqueID = visitor.UniqueID;
                    visitFull.IsBlacklist = visitor.IsBlacklist;
                    visitFull.BlacklistDate = visitor.BlacklistDate;
                    visitFull.BlacklistedByUserFullName = visitor.BlacklistedByUserFullName;
                    visitFull.BlacklistReason = visitor.BlacklistReason;
                    visitFull.ActiveVisitID = visitor.ActiveVisitID;

                    // Picks the most recently updated visit that is neither deleted nor
                    // retention-processed. The photo is read through the visit's Visitor
                    // navigation. If no such visit exists, the photo and both signature flags keep
                    // their defaults, even when the visitor row has a photo.
                    var photo = await dbContext.Visits
                        .Where(v => v.VisitorID == visitor.VisitorID
                        && !v.IsDelete
                        && !v.WasAppliedRetentionPolicy
                        )
                        .OrderByDescending(d => d.UpdateDate)
                        .Select(ph => new
                        {
                            ph.Visitor.Photo,
                            ph.NdaSigned,
                            ph.TermsOfUseSigned,
                            ph.TermsOfUseSignedExpirationDate,
                            ph.NdaSignedExpirationDate,
                        })
                        .FirstOrDefaultAsync();

                    if (photo is not null)
                    {
                        if (photo.Photo is not null)
                        {
                            // The photo is set only when one is stored; otherwise Photo stays
                            // unset.
                            visitFull.Photo = new FileData(photo.Photo, true);
                        }

                        visitFull.TermsOfUseSignedExpirationDate = photo.TermsOfUseSignedExpirationDate;
                        visitFull.NdaSignedExpirationDate = photo.NdaSignedExpirationDate;
                        visitFull.TermsOfUseSigned = photo.TermsOfUseSigned;
                        visitFull.NdaSigned = photo.NdaSigned;

                        // A signature whose expiry is already past counts as unsigned, and its
                        // date is cleared. For example, an NDA expiring yesterday gives NdaSigned
                        // false with a null date. A null expiry means the signed flag is kept as
                        // stored.
                        if (visitFull.NdaSignedExpirationDate != null && visitFull.NdaSignedExpirationDate < DateTimeOffset.UtcNow)
                        {
                            visitFull.NdaSigned = false;
                            visitFull.NdaSignedExpirationDate = null;
                        }

                        if (visitFull.TermsOfUseSignedExpirationDate != null && visitFull.TermsOfUseSignedExpirationDate < DateTimeOffset.UtcNow)
                        {
                            visitFull.TermsOfUseSigned = false;
                            visitFull.TermsOfUseSignedExpirationDate = null;
                        }
                    }

                    // Keeps files with no expiry or an expiry later than now. Only metadata
                    // columns go into the new File objects, so file contents are not loaded.
                    // Distinct removes rows whose projected values are identical.
                    var documents = await dbContext.VisitorFiles
                       .Where(v => v.VisitorID == visitor.VisitorID)
                       .Where(f => f.File.ExpirationDate == null || f.File.ExpirationDate > now)
                       .Select(f => new
                       {
                           f.FileID,
                           File = f.File != null ? new File
                           {
                               Comment = f.File.Comment,
                               ContentType = f.File.ContentType,
                               CreationDate = f.File.CreationDate,
                               ExpirationDate = f.File.ExpirationDate,
                               FileID = f.File.FileID,
                               LegalDocument = f.File.LegalDocument,
                               LegalDocumentID = f.File.LegalDocumentID,
                               OriginalName = f.File.OriginalName,
                               Size = f.File.Size
                           } : null,
                           f.VisitorFileTypeID
                       }
                       )
                       .Distinct()
                       .ToListAsync();

                    // The ID lists include entries whose File is null, but the FileData lists skip
                    // them, so an ID list can be longer than its file list. Rows whose
                    // VisitorFileTypeID matches none of the three enum values are dropped. The ID
                    // sequences are lazy queries over the in-memory list.
                    visitFull.TermsOfUsesIDs = documents.Where(d => d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.TermsOfUse).Select(ff => ff.FileID).Distinct();
                    visitFull.TermsOfUses = documents.Where(d => d.File != null && d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.TermsOfUse).Select(v => new FileData(v.File, true)).ToList();

                    visitFull.NonDisclosureAgreementsIDs = documents.Where(d => d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.NonDisclosureAgreement).Select(ff => ff.FileID).Distinct();
                    visitFull.NonDisclosureAgreements = documents.Where(d => d.File != null && d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.NonDisclosureAgreement).Select(v => new FileData(v.File, true)).ToList();

                    visitFull.OtherDocumentsIDs = documents.Where(d => d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.OtherDocument).Select(ff => ff.FileID).Distinct();
                    visitFull.OtherDocuments = documents.Where(d => d.File != null && d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.OtherDocument).Select(v => new FileData(v.File, true)).ToList();
                }
                else
                {
                    // With no local row there is no VisitorID, photo or file data, and the
                    // blacklist state comes only from the incoming record. IsBlacklist and
                    // IsBlacklistVisitor are both set from the same incoming flag.
                    visitFull.IsBlacklist = aceVisitor.IsBlacklist;
                    visitFull.ACELockoutID = aceVisitor.ACELockoutID;
                    visitFull.BlacklistReason = aceVisitor.BlacklistReason;
                    visitFull.IsBlacklistVisitor = aceVisitor.IsBlacklist;
                    visitFull.BlacklistedByUserFullName = aceVisitor.BlacklistedBy;
                }

                // Both branches reach this point, so a visitor unknown to the database still gives
                // a success result built from the incoming fields.
                return ResultModel<VisitFull>.SuccessModelResult(visitFull, ErrorCode.NoError);
            }
            catch (Exception e)
            {
                // Any failure, including a null aceVisitor, which throws at the first property
                // access, is logged and reported as GeneralException with the exception message.
                Logger.LogError(e, e.Message);
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, e.Message);
            }
        }
    }
}
