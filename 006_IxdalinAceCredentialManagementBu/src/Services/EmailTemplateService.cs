/*
 * Manages email templates stored in the database, falls back to per-culture default bodies
 * embedded as resources, and sends emails built from them. Listing merges stored rows with the
 * default resources keyed through EmailTemplatesByType. Saving pairs each submitted template with
 * the uploaded file at the same position and persists both in one SaveChangesAsync call. Sending
 * loads all templates, picks the one matching the invite type, fills the name, invite link and QR
 * code placeholders in the body, and passes the message to the SMTP service. The two test methods
 * reuse this path with a fixed test body or a placeholder user.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Rendering;
using ZXing.Windows.Compatibility;
using DatabaseFile = Ixdalin.Ace.CredentialManagement.Data.Models.File;
using EmailTemplate = Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Email Template Service class extends Base service class
    /// </summary>
    public class EmailTemplateService : BaseService<EmailTemplateService>, IEmailTemplateService
    {
        #region private contstants

        /// <summary>
        /// Message when email template not found
        /// </summary>
        private const string _messageEmailTemplateNotFound = "Email templates not found";

        /// <summary>
        /// File service used by DownloadEmailTemplate to fetch a stored template body by its ID.
        /// </summary>
        private readonly IFileService _fileService;

        #endregion private contstants

        /// <summary>
        /// Mobile access sender interface
        /// </summary>
        private readonly IMobileAccessSender _accessSender;

        /// <summary>
        /// Smtp sender interface
        /// </summary>
        private readonly ISmtpService _smtpSender;

        /// <summary>
        /// Email template service constructor
        /// </summary>
        /// <param name="fileService"></param>
        /// <param name="sender"></param>
        /// <param name="smtpSender"></param>
        /// <param name="logger"></param>
        /// <param name="dbContext"></param>
        public EmailTemplateService(IFileService fileService, IMobileAccessSender sender, ISmtpService smtpSender,
            ILogger<EmailTemplateService> logger, CMContext dbContext)
            : base(logger, dbContext)
        {
            _fileService = fileService;
            _accessSender = sender;
            _smtpSender = smtpSender;
        }

        /// <summary>
        /// Maps a template type ID to the resource name of its default body.
        /// GetAllEmailTemplatesAsync, GetDefaultTemplateByType and DownloadEmailTemplate all read
        /// it, so a type missing here has no default body.
        /// </summary>
        public Dictionary<int, string> EmailTemplatesByType = new Dictionary<int, string>
            {
                { 0, "MobileAccess" },
                { 1, "SetupAccess" },
            };

        #region IEmailTemplateService methods

        /// <summary>
        /// Returns <see cref="Task{EmailTemplateItem}"/> all with email template options
        /// </summary>
        public async Task<ResultModel<IEnumerable<EmailTemplateItem>>> GetAllEmailTemplatesAsync(CultureInfo cultureInfo)
        {
            try
            {
                // Default bodies for every mapped type are read before the query because the
                // projection below refers to them when a row has no stored file.
                var defaultFiles = new Dictionary<int, FileData>();
                foreach (var item in EmailTemplatesByType)
                {
                    defaultFiles.Add(item.Key, StaticResourceReader.FileDataFromResourceByName(item.Value, cultureInfo, false, Logger));
                }

                // The File property of each row comes from its stored file when FileID has a
                // value, otherwise from the default resource for its type, otherwise it is null.
                // For example, a type 1 row with no FileID gets the SetupAccess resource for the
                // given culture.
                var emailTemplateRecords = await dbContext.EmailTemplates.Select(item => new EmailTemplateItem
                {
                    BodyFileID = item.FileID,
                    Subject = item.Subject,
                    EmailTemplateTypeID = item.EmailTemplateTypeID,
                    CarbonCopy = item.CarbonCopy,
                    BindCarbonCopy = item.BindCarbonCopy,
                    File = item.FileID.HasValue ? new FileData(item.File) : defaultFiles.ContainsKey(item.EmailTemplateTypeID) ? defaultFiles[item.EmailTemplateTypeID] : null
                })
                .AsNoTracking()
                .OrderBy(s => s.EmailTemplateTypeID).ToArrayAsync();

                // An empty table is reported as a failure with IsNotFound set, not as an empty
                // success. SendEmailByTemplateOption checks IsNotFound and then stops without
                // sending.
                if (emailTemplateRecords.Length == 0)
                {
                    Logger.LogTrace(_messageEmailTemplateNotFound);
                    var emailTemplateNotFoundResultModel = ResultModel<IEnumerable<EmailTemplateItem>>.FailureModelResult(ErrorCode.DBError, _messageEmailTemplateNotFound);
                    emailTemplateNotFoundResultModel.IsNotFound = true;
                    return emailTemplateNotFoundResultModel;
                }

                return ResultModel<IEnumerable<EmailTemplateItem>>.SuccessModelResult(emailTemplateRecords);
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading a resource, is logged and returned as
                // a DBError failure carrying the exception message.
                Logger.LogError(ex, ex.Message);
                return ResultModel<IEnumerable<EmailTemplateItem>>.FailureModelResult(ErrorCode.DBError, ex.Message);
            }
        }

        /// <summary>
        /// Downloads the default template by user lenguage
        /// </summary>
        /// <param name="type">Email template type</param>
        /// <returns>File Data model result</returns>
        public ResultModel<FileData> GetDefaultTemplateByType(int type, CultureInfo cultureInfo)
        {
            try
            {
                FileData model = null;
                // An unknown type is not an error: the result is a success whose model is null.
                var result = EmailTemplatesByType.TryGetValue(type, out var resource);
                if (result)
                {
                    model = StaticResourceReader.FileDataFromResourceByName(resource, cultureInfo, false, Logger);
                }

                return ResultModel<FileData>.SuccessModelResult(model);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<FileData>.FailureModelResult(ErrorCode.DBError, ex.Message);
            }
        }

        /// <summary>
        /// Create or update email templates
        /// </summary>
        /// <param name="files">Collection of files</param>
        /// <param name="items">List of <see cref="EmailTemplateFull"/></param>
        /// <returns>Task EmailTemplateBase collection</returns>
        public async Task<ResultModel<IEnumerable<EmailTemplateBase>>> CreateOrUpdateEmailTemplatesAsync(IFormFileCollection files, IEnumerable<EmailTemplateFull> items)
        {
            try
            {
                // When items is null the database is not touched and the result is a success with
                // a null model.
                IEnumerable<EmailTemplateBase> selectedOptions = null;
                if (items != null)
                {
                    //Download dictionary of existing records
                    var dbEmailTemplates = await dbContext.EmailTemplates.ToDictionaryAsync(a => a.EmailTemplateTypeID);

                    // The index pairs each item with the uploaded file at the same position. With
                    // items [A, B] and one file, only A receives a file and B keeps its current
                    // body.
                    int index = 0;
                    foreach (var item in items)
                    {
                        dbEmailTemplates.TryGetValue(item.EmailTemplateTypeID, out var dbTemplate);

                        // A missing type leaves dbTemplate null, so a new row is created. The new
                        // row's FileID is not set from the item and only gets a file through the
                        // upload below.
                        if (dbTemplate == default)
                        {
                            var template = new EmailTemplate
                            {
                                Subject = item.Subject,
                                EmailTemplateTypeID = item.EmailTemplateTypeID,
                                CarbonCopy = item.CarbonCopy,
                                BindCarbonCopy = item.BindCarbonCopy,
                            };

                            //prepare to create
                            dbContext.EmailTemplates.Add(dbTemplate = template);
                            // Adding the new entity to the dictionary means a later item with the
                            // same type updates it instead of creating a second row. It also puts
                            // the new entity in the returned list.
                            dbEmailTemplates.Add(item.EmailTemplateTypeID, dbTemplate);
                        }
                        else
                        {
                            //prepare for update
                            dbTemplate.Subject = item.Subject;
                            // Keeps the same value, because the row was looked up by this type ID.
                            dbTemplate.EmailTemplateTypeID = item.EmailTemplateTypeID;
                            dbTemplate.CarbonCopy = item.CarbonCopy;
                            dbTemplate.BindCarbonCopy = item.BindCarbonCopy;
                            // On update, FileID follows the request's BodyFileID. A new upload
                            // below can then replace the file through the navigation property.
                            dbTemplate.FileID = item.BodyFileID;
                        }

                        //Adding new file, if file is not exist - file without changes
                        if (files.Count > index)
                        {
                            // GetFileFromFileData returns null for the empty-file placeholder
                            // name, which leaves the template's current file as it is.
                            var databaseFile = await GetFileFromFileData(files[index], item.BodyFileID);
                            if (databaseFile != null)
                            {
                                // Setting the navigation property lets the single SaveChangesAsync
                                // call below insert or update the file together with the template.
                                dbTemplate.File = databaseFile;
                            }
                        }
                        // The index advances for every item, with or without a file, so positions
                        // stay aligned with the files collection.
                        ++index;
                    }

                    //execute
                    await dbContext.SaveChangesAsync();

                    //select only pk info if exists to return
                    selectedOptions = dbEmailTemplates?.Values.Select(a => new EmailTemplateBase
                    {
                        EmailTemplateTypeID = a.EmailTemplateTypeID,
                        BodyFileID = a.FileID
                    });
                }

                // selectedOptions is a deferred projection over the tracked entities. It reads
                // each FileID when the caller enumerates it, which is after SaveChangesAsync has
                // run.
                return ResultModel<IEnumerable<EmailTemplateBase>>.SuccessModelResult(selectedOptions);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<IEnumerable<EmailTemplateBase>>.FailureModelResult(ErrorCode.DBError, ex.Message);
            }
        }
        #endregion IEmailTemplateService methods

        #region IEmailTemplateService services

        /// <summary>
        /// Downloads a template
        /// </summary>
        /// <param name="fileID">Optional parameter if null - downloads the template by type</param>
        /// <param name="emailTemplateTypeID">Email template type</param>
        /// <returns>File Data model</returns>
        public async Task<FileData> DownloadEmailTemplate(Guid? fileID, int emailTemplateTypeID, CultureInfo cultureInfo)
        {
            // A non-null fileID means a stored body is requested, and the default resource is
            // never used for it.
            if (fileID != default)
            {
                var downloadedFileModel = await _fileService.GetAsync(fileID.Value);
                // A stored file that is missing, failed to load or has empty content yields null
                // rather than the default resource.
                if (downloadedFileModel.IsNotFound || downloadedFileModel.ResultCode == ResultCode.Failure ||
                    downloadedFileModel.Model?.FileValue == null || downloadedFileModel.Model.FileValue.Length == 0)
                {
                    return null;
                }

                return downloadedFileModel.Model;
            }
            // With no fileID, the default resource for the type is returned, or null if the type
            // has no mapping.
            var result = EmailTemplatesByType.TryGetValue(emailTemplateTypeID, out var resource);

            if (result)
            {
                return StaticResourceReader.FileDataFromResourceByName(resource, cultureInfo, true, Logger);
            }
            return null;
        }

        /// <summary>
        /// Send email by options
        /// </summary>
        /// <param name="email">Receiver email</param>
        /// <param name="cultureInfo">Current user culture</param>
        /// <param name="options">User template options</param>
        /// <param name="dateTimeTemplate">Datetime template in string format</param>
        /// <param name="testFile">Optional test body file</param>
        /// <param name="isTestEmail">Is test email</param>
        /// <returns>Task result model</returns>
        public async Task<ResultModel> SendEmailByTemplateOption(string email, CultureInfo cultureInfo, EmailUserTemplate options, string dateTimeTemplate, IFormFile testFile = null, bool isTestEmail = false)
        {
            // Loads every template, with default bodies already resolved, and then uses only the
            // one matching the invite type.
            var emailTemplateItemResult = await GetAllEmailTemplatesAsync(cultureInfo);

            if (emailTemplateItemResult != null && !emailTemplateItemResult.IsNotFound && emailTemplateItemResult.Model != null)
            {
                // The template is matched by casting InviteType to its integer template type ID.
                var currentTemplateOptions = emailTemplateItemResult.Model.FirstOrDefault(a => a.EmailTemplateTypeID == (int)options.InviteType);
                if (currentTemplateOptions != null)
                {
                    // An uploaded test file replaces both the stored body and the default body.
                    // Without one, the body comes from the stored file or the default resource.
                    var file = testFile == null ? await DownloadEmailTemplate(currentTemplateOptions.BodyFileID, currentTemplateOptions.EmailTemplateTypeID, cultureInfo) : new FileData(await GetFileFromFileData(testFile), true);
                    if (file != null)
                    {
                        //set body content
                        string contentTemplate = file.FileValue.Length > 0 ? Encoding.UTF8.GetString(file.FileValue) : string.Empty;

                        //set qrcode
                        byte[] attachment = null;
                        // A blank body skips both the QR code and the placeholder replacement and
                        // is sent as it is. Otherwise the body's {{FirstName}}, {{LastName}},
                        // {{QrcodeLink}} and {{InviteLink}} placeholders are replaced, and each
                        // becomes an empty string when its value is absent.
                        if (!string.IsNullOrWhiteSpace(contentTemplate))
                        {
                            string sourceLink = string.Empty;
                            // A QR image is built only when a mobile link is present and the
                            // IndexOf check on the invite placeholder passes. Otherwise
                            // {{QrcodeLink}} becomes empty.
                            if (!string.IsNullOrWhiteSpace(options.LinkMobile) && contentTemplate.IndexOf("{{InviteLink}}") > 0)
                            {
                                attachment = GetQRCodeImage(options.LinkMobile);

                                if (attachment != null)
                                {
                                    // The cid: scheme refers to a MIME content ID. This string is
                                    // put into the body in place of {{QrcodeLink}}, and the same
                                    // image bytes go to the message as its attachment.
                                    sourceLink = "cid:attachID" + attachment.GetHashCode().ToString();
                                }
                            }

                            //set values
                            contentTemplate = contentTemplate
                                .Replace("{{FirstName}}", !string.IsNullOrWhiteSpace(options.FirstName) ? options.FirstName : string.Empty)
                                .Replace("{{LastName}}", GetLastName(options.FirstName, options.LastName, options?.LocalizedParameters?.UndefinedName))
                                .Replace("{{QrcodeLink}}", sourceLink)
                                .Replace("{{InviteLink}}", !string.IsNullOrWhiteSpace(options.LinkMobile) ? _accessSender.RedirectLink(options.LinkMobile) : string.Empty);
                        }

                        // Null SMTP options are passed here, unlike SmtpSendingTestEmail, which
                        // supplies explicit options from its test settings.
                        return await EmailSendProcessing(email, currentTemplateOptions, null, contentTemplate, attachment, isTestEmail);
                    }
                }
            }

            // Reached when no templates exist, no template matches the invite type, or no body
            // file could be obtained. Each of these cases returns GeneralError.
            Logger.LogInformation("Create: EmailOption is not filled");
            return ResultModel.FailureResult(ErrorCode.GeneralError);
        }

        /// <summary>
        /// Test method for current smpt options configuration. It provides sending email to test receiver
        /// </summary>
        /// <param name="option"></param>
        /// <returns>Task result model</returns>
        public Task<ResultModel> SmtpSendingTestEmail(SmtpClientTestOption option, CultureInfo cultureInfo)
        {
            // The test body comes from the TestEmail resource for the culture, not from any stored
            // template.
            var file = StaticResourceReader.FileDataFromResourceByName("TestEmail", cultureInfo, true, Logger);
            string contentTemplate = file.FileValue.Length > 0 ? Encoding.UTF8.GetString(file.FileValue) : string.Empty;
            // An ad hoc template with no carbon copy settings, so only the test receiver is
            // addressed.
            var currentTemplateOptions = new EmailTemplateItem() { Subject = "Credential Management test mail", TestReceiver = option.TestReceiver };

            // The SMTP settings being tested are passed explicitly, and the message is marked as a
            // test email.
            return EmailSendProcessing(option.TestReceiver, currentTemplateOptions, option.ToSmtpClientOption(), contentTemplate, null, true);
        }

        /// <summary>
        /// Test method for template body content options configuration. It provides sending email to test receiver
        /// </summary>
        /// <param name="file">File test option</param>
        /// <param name="item">Email template test options</param>
        /// <param name="localizedParameters">Localized text parameters</param>
        /// <param name="currentCulture">Current user culture</param>
        /// <param name="dateTimeTemplate">Datetime template in string format</param>
        /// <returns>Task result model</returns>
        public Task<ResultModel> EmailTemplateSendingTestEmail(IFormFile file, EmailTemplateTestReceiver item, LocalizedParameters localizedParameters, CultureInfo currentCulture, string dateTimeTemplate)
        {
            // The placeholder user has an empty mobile link, so no QR image is made and
            // {{InviteLink}} becomes empty. The name placeholders become "TestFirstName" and "
            // TestLastName".
            var fakeUser = new EmailUserTemplate
            {
                LastName = "TestLastName",
                FirstName = "TestFirstName",
                LinkMobile = string.Empty,
                InviteType = (EmailTemplateTypeEnum)item.EmailTemplateTypeID,
                LocalizedParameters = localizedParameters
            };

            // When the uploaded file is null, the stored or default body for the chosen type is
            // used instead.
            return SendEmailByTemplateOption(item.TestReceiver, currentCulture, fakeUser, dateTimeTemplate, file, true);
        }
        #endregion IEmailTemplateService services

        #region Private methods

        /// <summary>
        /// Builds the message from the receiver, the template's carbon copy settings, subject, body
        /// and optional attachment, and sends it only if the message has receivers.
        /// </summary>
        private async Task<ResultModel> EmailSendProcessing(string email, EmailTemplateItem currentTemplateOptions, SmtpClientOption smtpClientOption, string contentTemplate, byte[] attachment, bool isTestEmail)
        {
            var emailMessageOption = new EmailMessageOption(email, currentTemplateOptions.CarbonCopy, currentTemplateOptions.BindCarbonCopy)
            {
                Subject = currentTemplateOptions.Subject,
                Content = contentTemplate,
                IsTestEmail = isTestEmail,
                Attachment = attachment
            };

            // With no receivers the method reports success without contacting the SMTP service.
            if (emailMessageOption.Receivers.Count > 0)
            {
                //send email
                var result = await _smtpSender.SentEmail(emailMessageOption, smtpClientOption);

                //failure result
                if (result.ResultCode != ResultCode.Success)
                {
                    // Any non-success result from the SMTP service is logged and returned
                    // unchanged to the caller.
                    Logger.LogInformation("Create: Smtp server is not configured");
                    return result;
                }
            }

            // Success is returned both after a successful send and when there was nothing to send.
            return ResultModel.SuccessResult();
        }

        /// <summary>
        /// QRCode image generator by bariner link
        /// </summary>
        /// <returns>Image in bytes array</returns>
        private byte[] GetQRCodeImage(string linkMoblie)
        {
            // Encodes the link as a 350 by 350 QR matrix, renders it to a bitmap with white made
            // transparent, and returns the PNG bytes.
            try
            {
                //create bit matrix based content data
                var bitmatrix = new QRCodeWriter().encode(linkMoblie, BarcodeFormat.QR_CODE, 350, 350);

                //create image by using bit matrix
                var writeQQRCode = new BarcodeWriter<Bitmap>
                {
                    Renderer = new BitmapRenderer()
                };
                // The margin is set on the writer's options, after the matrix has already been
                // encoded.
                writeQQRCode.Options.Margin = 20;

                // The Bitmap and the MemoryStream are disposed after the PNG bytes are copied out
                // with ToArray.
                using (var image = writeQQRCode.Write(bitmatrix))
                {
                    //make background transparent
                    image.MakeTransparent(Color.White);
                    using (var stream = new MemoryStream())
                    {
                        //save as png
                        image.Save(stream, ImageFormat.Png);
                        //return to byte array to use double times
                        return stream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any rendering failure is logged and returns null. The caller then sends the
                // email without an attachment and leaves {{QrcodeLink}} empty.
                Logger.LogError(ex, ex.Message);
                return default;
            }
        }

        /// <summary>
        /// Get last name string by input params
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="undefinedLocalizationText">text for replace undefined names</param>
        /// <returns></returns>
        private static string GetLastName(
            string firstName,
            string lastName,
            string undefinedLocalizationText)
        {
            // The result is meant to follow {{FirstName}} directly. Both names blank gives the
            // undefined text. A blank last name gives an empty string. A blank first name gives
            // the last name alone. Both present gives " " plus the last name, so "Ann" and "Lee"
            // produce "Ann Lee".
            if (!string.IsNullOrWhiteSpace(firstName) ||
                !string.IsNullOrWhiteSpace(lastName))
            {
                if (string.IsNullOrWhiteSpace(lastName))
                {
                    return string.Empty;
                }
                else if (string.IsNullOrWhiteSpace(firstName))
                {
                    return lastName;
                }
                else
                {
                    return " " + lastName;
                }
            }
            else
            {
                return undefinedLocalizationText;
            }
        }

        private async Task<DatabaseFile> GetFileFromFileData(IFormFile sourceFile, Guid? bodyFileID = default)
        {
            // A null file, or one named SpecialEmptyFile.html in any letter case, returns null,
            // which callers treat as keeping the current file.
            if (sourceFile == null || sourceFile.FileName.Equals("SpecialEmptyFile.html", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            //try to find editing object
            var dbFile = await dbContext.Files.FirstOrDefaultAsync(a => a.FileID == bodyFileID);
            // With no bodyFileID, or no row matching it, a new unsaved entity is built. Otherwise
            // the tracked row is overwritten in place.
            if (dbFile == null)
            {
                dbFile = new DatabaseFile
                {
                    ContentType = sourceFile.ContentType,
                    OriginalName = sourceFile.FileName,
                    FileValue = sourceFile.SaveAs(),
                    CreationDate = DateTimeOffset.UtcNow,
                    Size = (int)sourceFile.Length
                };
            }
            else
            {
                //refresh file value
                dbFile.ContentType = sourceFile.ContentType;
                dbFile.OriginalName = sourceFile.FileName;
                // The content bytes come from the SaveAs extension on the uploaded file.
                dbFile.FileValue = sourceFile.SaveAs();
                dbFile.CreationDate = DateTimeOffset.UtcNow;
                // Length is a long and is cast to int for the Size column.
                dbFile.Size = (int)sourceFile.Length;
            }
            // A new entity is not added to the context here. In CreateOrUpdateEmailTemplatesAsync
            // it is persisted through the assignment to dbTemplate.File.
            return dbFile;
        }
        #endregion Private methods
    }
}
