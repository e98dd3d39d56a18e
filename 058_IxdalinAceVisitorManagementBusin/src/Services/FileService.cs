/*
 * Stores files as rows in the Files table through the EF context, reads them back with a raw SQL
 * query, copies legal documents, changes expiration dates and deletes old rows in a periodic
 * cleanup. The save, update and copy methods each add a row with a fresh Guid and commit it at
 * once. The anonymous-access check and the cleanup both read configuration rows whose
 * AdditionalValue holds a file Guid, either to allow that file or to protect it from deletion.
 * Several public methods catch exceptions, log them and return a failure ResultModel instead of
 * throwing.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MimeKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using File = Ixdalin.Ace.VisitorManagement.Data.Models.File;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
  public class FileService : BaseService<FileService>, IFileService
  {
    public FileService(ILogger<FileService> logger, VMContext dbContext) : base(logger, dbContext) { }

    public async Task<ResultModel<FileData>> SaveFileAsync(IFormFile file, DateTimeOffset? expirationDate = null)
    {
      try
      {
        var extension = System.IO.Path.GetExtension(file.FileName);

        var dbo = new File()
        {
          FileID = Guid.NewGuid(),
          Comment = "",
          Size = (int)file.Length,
          ContentType = file.ContentType,
          CreationDate = DateTimeOffset.UtcNow,
          OriginalName = file.FileName,
          ExpirationDate = expirationDate
        };

        // FileValue receives the content produced by the SaveAs helper for the upload.
        dbo.FileValue = file.SaveAs();

        dbContext.Add(dbo);

        // The row is committed before returning, so the returned FileData describes a persisted
        // file.
        await dbContext.SaveChangesAsync();

        return ResultModel<FileData>.SuccessModelResult(new FileData(dbo, true));
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, ex.Message);
        return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
      }
    }

    /// <summary>
    /// Provides a file (image, document, etc.)
    /// </summary>
    /// <param name="fileID">file unique identifier</param>
    /// <returns></returns>
    public virtual async Task<ResultModel<FileData>> GetAsync(Guid fileID)
    {
      try
      {
        // The context's connection is cast to SqlConnection, so this needs the SQL Server
        // provider; any other connection type throws and ends in the catch below. OriginalName is
        // aliased to FileName to fill FileData, and Size and CreationDate are not read.
        var file = await RepositoryHelper.GetAsync<FileData>((Microsoft.Data.SqlClient.SqlConnection)dbContext.Database.GetDbConnection(),
                                                             $"SELECT FileID, Comment, ContentType, OriginalName as FileName, FileValue, ExpirationDate FROM dbo.Files WHERE FileID=@fileID",
                                                             new[] { new Microsoft.Data.SqlClient.SqlParameter($"@fileID", fileID) });

        if (file is not null)
        {
          return ResultModel<FileData>.SuccessModelResult(file);
        }
        // A missing file is logged as information, not as an error, and reported as a not-found
        // result.
        var msg = $"File {fileID} not found";
        Logger.LogInformation(msg);
        return ResultModel<FileData>.FailureModelResultIsNotFound(ErrorCode.ItemNotFound, msg);
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, ex.Message);
        return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
      }
    }

    /// <summary>
    /// The allowed list is rebuilt on every call, which means two configuration queries per check.
    /// </summary>
    public async Task<bool> CheckIsFileAllowedAnonymouslyAsync(Guid fileID) => (await GetFileAllowedAnonymously()).Contains(fileID);

    private async Task<List<Guid>> GetFileAllowedAnonymously()
    {
      var result = new List<Guid>();
      try
      {
        var configLogo = await dbContext.ConfigurationSystems.Where(ff => ff.Key == "IxdalinLogo").AsNoTracking().FirstOrDefaultAsync();
        // TryParse fails on a null or malformed value, so a missing row or empty value adds
        // nothing.
        if (Guid.TryParse(configLogo?.AdditionalValue, out var guidLogo))
          result.Add(guidLogo);

        var previewConfigLogo = await dbContext.PreviewConfigurationSystems.Where(ff => ff.Key == "IxdalinLogo").AsNoTracking().FirstOrDefaultAsync();
        if (Guid.TryParse(previewConfigLogo?.AdditionalValue, out var previewGuidLogo))
          result.Add(previewGuidLogo);
      }
      catch (Exception ex)
      {
        // On failure the Guids gathered so far are still returned, so the check only lets through
        // what was collected before the error.
        Logger.LogError(ex, ex.Message);
      }
      return result;
    }

    /// <summary>
    /// Collects the Guids of the three protected configuration files from the live configuration
    /// only. It returns null rather than an empty list on failure, which the caller uses to skip
    /// deletion.
    /// </summary>
    private async Task<List<Guid>> GetFileSettings()
    {
      var result = new List<Guid>();
      try
      {
        var fileSystemSettings = await dbContext.ConfigurationSystems.Where(ff => ff.Key == "PersonalDataVisitorPassArea" || ff.Key == "IxdalinLogo" || ff.Key == "PersonalDataVisitorBadgeArea").AsNoTracking().ToListAsync();
        fileSystemSettings.ForEach(t => { if (!string.IsNullOrEmpty(t.AdditionalValue) && Guid.TryParse(t.AdditionalValue, out var guid)) result.Add(guid); });
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, ex.Message);
        return null;
      }
      return result;
    }

    public async Task<int> ClearFolderAsync(int retentionPeriodDays)
    {
      // A failed settings lookup returns null, so the cleanup then deletes nothing this run.
      var filesSettings = await GetFileSettings();
      if (filesSettings == null)
        return 0;

      var fromDate = DateTime.UtcNow.Date;
      // With retentionPeriodDays 30 and today D at UTC midnight, toDate is D-30 and only non-legal
      // files created before D-30 qualify; with 0, toDate equals fromDate. Both values have Utc
      // kind, so they convert to offset-zero DateTimeOffset values when compared with
      // CreationDate.
      var toDate = fromDate.Date.AddDays(-retentionPeriodDays).Date;

      // preload files which will be deleted

      // legal documents
      var loadToday = await dbContext.Files.Where(v => v.LegalDocumentID != null)
                                           .Where(v => v.CreationDate.HasValue && v.CreationDate < fromDate)
                                           .ToListAsync();
      var loadTodayFrom = DateTime.UtcNow.Date.AddDays(-30);
      var loadTodayTo = DateTime.UtcNow.Date;
      List<Guid> ids = new List<Guid>();

      if (loadToday.Any())
      {
        var idToday = loadToday.Select(v => v.FileID).ToList();
        // Legal document copies still referenced by a VisitorFiles row are kept, whatever their
        // age.
        var documents = await dbContext.VisitorFiles.Where(x => idToday.Contains(x.FileID)).Select(v => v.FileID).ToListAsync();
        ids.AddRange(loadToday.Where(v => !documents.Contains(v.FileID))
                              .Where(v => !filesSettings.Contains(v.FileID))
                              .Select(v => v.FileID));
      }

      // visits files (documents and visitor passes) - until [fronDate - retentionPeriodDays]
      var loadBeforeRetentionPeriodDays = await dbContext.Files.Where(v => v.LegalDocumentID == null)
                                                               .Where(v => v.CreationDate.HasValue && v.CreationDate < toDate)
                                                               .ToListAsync();
      if (loadBeforeRetentionPeriodDays.Any())
      {
        // Non-legal files are not checked against VisitorFiles; only age and the protected
        // settings decide.
        ids.AddRange(loadBeforeRetentionPeriodDays.Where(v => !filesSettings.Contains(v.FileID))
                                .Select(v => v.FileID));
      }

      // delete only unused Guids
      var toRemove = await dbContext.Files.Where(v => ids.Contains(v.FileID)).ToListAsync();
      // The two groups cannot overlap, because one has a LegalDocumentID and the other has none.
      // The rows are loaded so that EF can track and delete them.
      dbContext.RemoveRange(toRemove);

      // Returns the number of rows deleted, or 0 when nothing matched.
      return await dbContext.SaveChangesAsync();
    }

    public async Task<ResultModel<FileData>> UpdateFileAsync(byte[] newFile, FileData oldFile)
    {
      // A null new file leaves the old file as the successful result.
      if (newFile == null)
        return ResultModel<FileData>.SuccessModelResult(oldFile);

      // Only the byte length is compared. A new row is created when it differs or when oldFile or
      // its value is null. Equal lengths keep oldFile. The new row always gets the image/jpeg type
      // and no original name, and the old row stays in place.
      if (newFile.Length != oldFile?.FileValue?.Length)
      {
        var dbo = new File()
        {
          FileID = Guid.NewGuid(),
          Comment = "",
          Size = newFile.Length,
          ContentType = "image/jpeg",
          CreationDate = DateTimeOffset.UtcNow,
          FileValue = newFile
        };

        dbContext.Add(dbo);

        await dbContext.SaveChangesAsync();

        return ResultModel<FileData>.SuccessModelResult(new FileData(dbo, true));
      }

      return ResultModel<FileData>.SuccessModelResult(oldFile);
    }

    /// <summary>
    /// Aktualizuje informace o souboru
    /// </summary>
    /// <param name="fileInfoData">Informace o souboru</param>
    /// <returns></returns>
    public async Task<ResultModel> UpdateFileInfoAsync(FileData fileInfoData)
    {
      try
      {
        // Only ExpirationDate is updated. All other FileData fields are ignored.
        if (fileInfoData == null)
        {
          return ResultModel<FileData>.FailureModelResult(ErrorCode.ArgumentIsNull);
        }

        var fileInfo = await dbContext.Files.Where(v => v.FileID == fileInfoData.FileID).FirstOrDefaultAsync();
        if (fileInfo == null)
        {
          var msg = $"File with ID:{fileInfoData.FileID} and fileName:{fileInfoData.FileName} not found";
          Logger.LogInformation(msg);
          return ResultModel.FailureResultIsNotFound(ErrorCode.GeneralException, "File " + fileInfoData.FileName + " not found");
        }

        if (fileInfoData.ExpirationDate != fileInfo.ExpirationDate)
        {
          fileInfo.ExpirationDate = fileInfoData.ExpirationDate;
        }

        // When the date is unchanged, nothing is tracked as modified, and this save writes
        // nothing.
        await dbContext.SaveChangesAsync();

        return ResultModel.SuccessResult();
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, ex.Message);
        return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
      }
    }

    public async Task<ResultModel<FileData>> CopyLegalDocumentAsync(FileData file, DateTimeOffset? expirationDate)
    {

      try
      {
        // The copy has its own Guid and points back to the source through LegalDocumentID, which
        // is how ClearFolderAsync recognizes legal document copies. Size is not set. A null file
        // throws on first access and is caught below.
        var fileCopy = new File()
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

        dbContext.Add(fileCopy);

        await dbContext.SaveChangesAsync();

        return ResultModel<FileData>.SuccessModelResult(new FileData(fileCopy, true));
      }
      catch (Exception ex)
      {
        Logger.LogError(ex, ex.Message);
        return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
      }
    }
  }
}
