/*
 * Stores file contents as rows of the Files table, and reads, updates, copies and purges them.
 * Inserts and updates go through the Entity Framework context from the base class. The single-row
 * read and the purge run raw SQL over that same context's SqlConnection. Most methods catch
 * exceptions, log them and return a failure ResultModel, but UpdateFileAsync and ClearFolderAsync
 * let exceptions propagate. ClearFolderAsync deletes in a loop until its selection query returns
 * nothing, and logs each deleted ID into DeletedFiles.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.Data;
using System;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using File = Ixdalin.Ace.CredentialManagement.Data.Models.File;
using System.Collections.Generic;
using System.Transactions;
using Microsoft.Data.SqlClient;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using System.IO;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    public class FileService : BaseService<FileService>, IFileService
    {
        /// <summary>
        /// The logger and context go to the base class, which exposes them as Logger and dbContext
        /// for every method here.
        /// </summary>
        public FileService(ILogger<FileService> logger, CMContext dbContext) : base(logger, dbContext)
        {
        }

        /// <summary>
        /// Creates a new row with a fresh GUID for an uploaded form file. The stored bytes come
        /// from the file.SaveAs helper.
        /// </summary>
        public async Task<ResultModel<FileData>> SaveFileAsync(IFormFile file, DateTimeOffset? expirationDate)
        {
            try {
                var extension = Path.GetExtension(file.FileName);
                // Size comes from the upload's long Length cast to int. OriginalName keeps the
                // client-supplied name, including its extension.
                File f = new File
                {
                    FileID = Guid.NewGuid(),
                    Comment = "",
                    Size = (int)file.Length,
                    ContentType = file.ContentType,
                    CreationDate = DateTimeOffset.UtcNow,
                    OriginalName = file.FileName,
                    ExpirationDate = expirationDate
                };

                var fileContent = file.SaveAs();

                f.FileValue = fileContent;

               
                // The row is only written by SaveChangesAsync. If the save throws, the catch
                // returns the exception message as the failure.
                dbContext.Add(f);
                await dbContext.SaveChangesAsync();
                return ResultModel<FileData>.SuccessModelResult(new FileData(f, true));
            }
            catch (Exception e)
            {
                this.Logger.LogError(e, e.Message);
                return ResultModel<FileData>.FailureModelResult(e.Message);
            }
        }
        /// <summary>
        /// Reads one file directly with SQL instead of the Entity Framework set. OriginalName is
        /// aliased to FileName so the row maps onto FileData.
        /// </summary>
        public virtual async Task<ResultModel<FileData>> GetAsync(Guid fileID)
        {
            try
            {
                
                FileData? fileXx = await RepositoryHelper.GetAsync<FileData>((SqlConnection)dbContext.Database.GetDbConnection(), "SELECT FileID, Comment, ContentType, OriginalName as FileName, FileValue, ExpirationDate FROM dbo.Files WHERE FileID=@fileID", new SqlParameter("@fileID", fileID));
               
                // A missing row is reported as not found with FileNotFoundError. Exceptions are
                // reported separately as UnhandledException.
                if (fileXx != null)
                {
                    
                    return ResultModel<FileData>.SuccessModelResult(fileXx);
                }
                
                string message = $"File {fileID} not found";
                this.Logger.LogInformation(message);
                return ResultModel<FileData>.FailureModelResultIsNotFound(ErrorCode.FileNotFoundError, message);
            }
            catch (Exception e)
            {
                this.Logger.LogError(e, e.Message);
                return ResultModel<FileData>.FailureModelResult(ErrorCode.UnhandledException, e.Message);
            }
        }

        /// <summary>
        /// Deletes old files that are neither referenced by FileHistory nor still unexpired. A
        /// non-positive period returns 0 before any query runs; otherwise it returns 1.
        /// </summary>
        public async Task<int> ClearFolderAsync(int retentionPeriodDays)
        {
            if (retentionPeriodDays <= 0)
                return 0;

            // Both windows scale with the period. For 7 days, fromDate..toDate is 14 to 7 days
            // ago, and the second window is 28 to 21 hours ago.
            DateTime fromDate = DateTime.UtcNow.AddDays(-2 * retentionPeriodDays);
            DateTime toDate = DateTime.UtcNow.AddDays(-retentionPeriodDays);
            DateTime loadTodayFrom = DateTime.UtcNow.AddHours(-4 * retentionPeriodDays);//for deleting today files
            DateTime loadTodayTo = DateTime.UtcNow.AddHours(-3 * retentionPeriodDays);//for deleting today files

            // A file is kept if FileHistory references it as File1ID or File2ID, or if its
            // ExpirationDate is still in the future. Each part of the NOT IN list takes all
            // matching IDs.
            List<Guid> ids = (await ((SqlConnection)dbContext.Database.GetDbConnection())
                .GetListAsync<Guid>($"SELECT FileID FROM dbo.Files WHERE ((CreationDate BETWEEN @fromDate and @toDate) Or (CreationDate BETWEEN @loadTodayFrom and @loadTodayTo)) AND FileID NOT IN (Select File2ID From dbo.FileHistory Where File2ID IS NOT NULL UNION Select File1ID From dbo.FileHistory Where File1ID IS NOT NULL UNION SELECT FileID FROM dbo.Files WHERE ExpirationDate > getdate())",
                new SqlParameter("@fromDate", fromDate),
                new SqlParameter("@toDate", toDate),
                new SqlParameter("@loadTodayFrom", loadTodayFrom),
                new SqlParameter("@loadTodayTo", loadTodayTo)
                ));
            // The same selection is run again after each pass, so the loop ends only when the
            // query finds no more matching IDs.
            while (ids.Count()>0)
            {
                // Declared with using inside the loop body, so each pass gets its own scope,
                // disposed at the end of that pass. The async-flow option keeps the ambient
                // transaction across the awaits.
                using var transactionScope = new TransactionScope(TransactionScopeAsyncFlowOption.Enabled);
                // The insert into DeletedFiles runs before the delete while the rows still exist,
                // so every deleted FileID gets a log row. The ids parameter is a table built from
                // the list, of the table type dbo.ids (081 migration AddFileRetentionTables).
                var res = await ((SqlConnection)dbContext.Database.GetDbConnection()).ExecuteSqlScalarAsync<int>($"INSERT into dbo.DeletedFiles(DeleteDate,FileID) SELECT getdate(), FileID FROM dbo.Files WHERE FileID In (Select FileID From @ids);DELETE FROM dbo.Files WHERE FileID In (Select FileID From @ids);",
                    new SqlParameter("ids", DbConvertHelper.List2DataTable(ids, "ids")) { TypeName = "dbo.ids" });

                // The scope is completed only when the scalar result is positive. Otherwise
                // disposing the scope rolls back the insert and the delete together.
                if (res > 0)
                    transactionScope.Complete();

                ids = (await ((SqlConnection)dbContext.Database.GetDbConnection())
                .GetListAsync<Guid>($"SELECT FileID FROM dbo.Files WHERE ((CreationDate BETWEEN @fromDate and @toDate) Or (CreationDate BETWEEN @loadTodayFrom and @loadTodayTo)) AND FileID NOT IN (Select File2ID From dbo.FileHistory Where File2ID IS NOT NULL UNION Select File1ID From dbo.FileHistory Where File1ID IS NOT NULL UNION SELECT FileID FROM dbo.Files WHERE ExpirationDate > getdate())",
                new SqlParameter("@fromDate", fromDate),
                new SqlParameter("@toDate", toDate),
                new SqlParameter("@loadTodayFrom", loadTodayFrom),
                new SqlParameter("@loadTodayTo", loadTodayTo)
                ));
            }
            return 1;
        }

        /// <summary>
        /// Replaces stored content only when new bytes are given. A null newFile returns oldFile as
        /// is.
        /// </summary>
        public async Task<ResultModel<FileData>> UpdateFileAsync(byte[]? newFile, FileData? oldFile)
        {
            if ((newFile == null))
                return ResultModel<FileData>.SuccessModelResult(oldFile!);

            // Change is judged by byte length alone. A 1024-byte upload over a 1024-byte file
            // counts as unchanged and returns oldFile, while 1024 against 2048 creates a new row.
            // A null oldFile or a null FileValue also takes the new-row path.
            if (newFile.Length != oldFile?.FileValue?.Length)
            {
                // The new row always gets the content type image/jpeg and no OriginalName. The old
                // row is left in place.
                File f = new File
                {
                    FileID = Guid.NewGuid(),
                    Comment = "",
                    Size = newFile.Length,
                    ContentType = "image/jpeg",
                    CreationDate = DateTimeOffset.UtcNow,
                    FileValue = newFile,                   
                };

                dbContext.Add(f);
                await dbContext.SaveChangesAsync();
                return ResultModel<FileData>.SuccessModelResult(new FileData(f,true));
            }
            return ResultModel<FileData>.SuccessModelResult(oldFile);
        }

        /// <summary>
        /// update fileInfo inf file table 
        /// </summary>
        /// <param name="fileInfoData"></param>
        /// <returns></returns>
        public async Task<ResultModel> UpdateFileInfoAsync(FileData fileInfoData)
        {
            try
            {
                // A null argument is answered with CardDataMissing and an empty message list.
                if(fileInfoData == null)
                    return ResultModel<FileData>.FailureModelResult(ErrorCode.CardDataMissing, new string[] { });

                // The entity is loaded tracked, so changing its property below is enough for
                // SaveChangesAsync to write it.
                File? file = await dbContext.Files.Where(v => v.FileID == fileInfoData.FileID).FirstOrDefaultAsync();

                if (file == null)
                {
                    string message = $"File with ID:{fileInfoData.FileID} and fileName:{fileInfoData.FileName} not found";
                    this.Logger.LogInformation(message);
                    return ResultModel.FailureResultIsNotFound(ErrorCode.UnhandledException, new string[] { $"File {fileInfoData.FileName} not found" });
                }

                // ExpirationDate is the only field copied from fileInfoData. If it is unchanged,
                // the following save has nothing to write.
                if (fileInfoData.ExpirationDate != file.ExpirationDate)
                {
                    file.ExpirationDate = fileInfoData.ExpirationDate;
                }
                
                await dbContext.SaveChangesAsync();
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception e)
            {
                this.Logger.LogError(e, e.Message);
                return ResultModel.FailureResult(ErrorCode.UnhandledException, e.Message);
            }
        }

        /// <summary>
        /// Duplicates an existing file's bytes into a new row with its own GUID and the given
        /// expiration. LegalDocumentID points back to the source file's FileID.
        /// </summary>
        public async Task<ResultModel<FileData>> CopyLegalDocumentAsync(FileData file, DateTimeOffset? expirationDate)
        {
            try
            {
                File fileData = new File
                {
                    FileID = Guid.NewGuid(),
                    Comment = "",
                    ContentType = file.ContentType,
                    CreationDate = DateTimeOffset.UtcNow,
                    OriginalName = file.FileName,
                    FileValue = file.FileValue,
                    ExpirationDate = expirationDate,
                    LegalDocumentID = file.FileID

                };

                // Nothing is stored until SaveChangesAsync. A failed save is logged and returned
                // as a failure with the exception message.
                this.dbContext.Add(fileData);
                await this.dbContext.SaveChangesAsync();
                return ResultModel<FileData>.SuccessModelResult(new FileData(fileData, true));
            }
            catch (Exception e)
            {
                this.Logger.LogError(e, e.Message);
                return ResultModel<FileData>.FailureModelResult(e.Message);
            }
        }
    }
}
