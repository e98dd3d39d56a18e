/*
 * Loads one visit by its ID and fills in its linked legal documents, returning the outcome wrapped
 * in a ResultModel instead of throwing. The visit is projected with ToVisitFull; a second query
 * then reads its visitor-file rows. Those rows are split in memory by document type into ID sets
 * and file lists. A missing visit and any exception both come back as failure results.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using File = Ixdalin.Ace.VisitorManagement.Data.Models.File;
using DocumentFormat.OpenXml.Math;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        #region Additional Data operations

        public async Task<ResultModel<VisitFull>> GetAsync(Guid visitId)
        {
            try
            {

                // ToVisitFull shapes the query before FirstOrDefaultAsync runs it, so an unknown
                // ID yields null rather than an exception.
                var visit = await dbContext.Visits.Where(v=>v.VisitID==visitId).ToVisitFull().FirstOrDefaultAsync();

                if(visit == null)
                {
                    var message = $"Visit {visitId} not found";
                    Logger.LogInformation(message);

                    var errorResult = ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, message);
                    // Both failure paths share ErrorCode.GeneralException, so IsNotFound is what
                    // lets a caller tell a missing visit apart from an error.
                    errorResult.IsNotFound = true;
                    return errorResult;
                }

                // Only the listed File properties are copied into a new File. A relation row with
                // no File keeps its FileID and type but gets a null File.
                var relationFiles = await dbContext.VisitorFiles.Where(v=>v.VisitID ==  visitId).Select(f=> new { f.FileID, File = f.File != null ? new File { Comment = f.File.Comment, ContentType= f.File.ContentType, CreationDate = f.File.CreationDate, ExpirationDate = f.File.ExpirationDate,
                                          FileID = f.File.FileID, LegalDocument = f.File.LegalDocument, LegalDocumentID = f.File.LegalDocumentID, OriginalName = f.File.OriginalName, Size = f.File.Size}:null,f.VisitorFileTypeID }).ToListAsync();

                // ID sets include rows whose File is null and drop duplicates, while the file
                // lists below skip null files and keep duplicates. Two TermsOfUse rows with the
                // same FileID therefore give one ID but two FileData entries.
                visit.TermsOfUsesIDs = relationFiles.Where(d=>d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.TermsOfUse).Select(ff=>ff.FileID).Distinct();
                visit.TermsOfUses = relationFiles.Where(d => d.File != null && d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.TermsOfUse).Select(v=>new FileData(v.File,true)).ToList(); 

                visit.NonDisclosureAgreementsIDs = relationFiles.Where(d => d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.NonDisclosureAgreement).Select(ff => ff.FileID).Distinct();
                visit.NonDisclosureAgreements = relationFiles.Where(d => d.File != null && d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.NonDisclosureAgreement).Select(v => new FileData(v.File,true)).ToList();

                visit.OtherDocumentsIDs = relationFiles.Where(d => d.VisitorFileTypeID == (int)LegalDocumentTypeEnum.OtherDocument).Select(ff => ff.FileID).Distinct();
                visit.OtherDocuments = relationFiles.Where(d => d.File != null && d.VisitorFileTypeID ==(int) LegalDocumentTypeEnum.OtherDocument).Select(v => new FileData(v.File,true)).ToList();

                return ResultModel<VisitFull>.SuccessModelResult(visit, ErrorCode.NoError);

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);

                // Any exception, including a database failure, ends here, with its message as the
                // failure text.
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
}

        #endregion Additional Data operations
    }
}
