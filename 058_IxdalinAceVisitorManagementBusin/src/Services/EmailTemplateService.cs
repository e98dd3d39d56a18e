/*
 * Keeps one email template per template type in the database and sends visitor-related mails built
 * from them. When a type's row has no stored body file, the body comes from a culture-specific
 * resource read by StaticResourceReader, named in EmailTemplatesByType. Templates are saved by
 * CreateOrUpdateEmailTemplatesAsync, which pairs uploaded files with template items by position.
 * Sending runs through SendEmailByTemplateOption: it loads all templates, picks the one for the
 * requested type, fills its placeholders, may add a QR code image and iCalendar text, and hands
 * the message to EmailSendProcessing. The two test-mail methods reuse that path with sample values
 * or a built-in test resource.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using File = Ixdalin.Ace.VisitorManagement.Data.Models.File;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Windows.Compatibility;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;

public class EmailTemplateService : BaseService<EmailTemplateService>, IEmailTemplateService
{
    /// <summary>
    /// Used both as the trace log text and as the failure message when the template table is empty.
    /// </summary>
    private const string _messageEmailTemplateNotFound = "Email templates not found";

    /// <summary>
    /// Maps a template type id to the resource name of its default body. It is the only source of
    /// defaults for listing, GetDefaultTemplateByType and DownloadEmailTemplate. A type missing
    /// from this map has no default body, so those methods yield null for it.
    /// </summary>
    public Dictionary<int, string> EmailTemplatesByType = new()
    {
        { (int)EmailTemplateTypeEnum.InviteCardholder, "MobileAccess" },
        { (int)EmailTemplateTypeEnum.InviteInstaller, "SetupAccess" },
        { (int)EmailTemplateTypeEnum.InviteVisitor, "VisitorInvite" },
        { (int)EmailTemplateTypeEnum.InformHostAboutCheckin, "InformHostAboutCheckin" },
        { (int)EmailTemplateTypeEnum.NotificationAboutPendingCards, "InformAboutPendingCards" }
    };

    private readonly IFileService _fileService;
    private readonly ISmtpService _smtpSender;

    public EmailTemplateService(IFileService fileService, ISmtpService smtpSender, ILogger<EmailTemplateService> logger, VMContext dbContext) : base(logger, dbContext)
    {
        _fileService = fileService;
        _smtpSender = smtpSender;
    }

    /// <summary>
    /// Returns one item per database row, sorted by type id; a type with a default resource but no
    /// row does not appear in the result.
    /// </summary>
    public async Task<ResultModel<IEnumerable<EmailTemplateItem>>> GetAllEmailTemplatesAsync(CultureInfo cultureInfo)
    {
        try
        {
            // Every default resource is read up front on each call, even for types whose row has
            // its own file. A read error ends up in the catch below as a failure result.
            Dictionary<int, FileData> defaultFiles = new();
            foreach (KeyValuePair<int, string> templateType in EmailTemplatesByType)
            {
                defaultFiles.Add(templateType.Key, StaticResourceReader.FileDataFromResourceByName(templateType.Value, cultureInfo, withBOM: false, Logger, replaceVariables: false));
            }

            // The body for each row is chosen in order: the stored file when FileID is set,
            // otherwise the default for its type, otherwise null. For example, an InviteVisitor
            // row without FileID gets the "VisitorInvite" resource. AsNoTracking means edits to
            // these items are never saved.
            EmailTemplateItem[] result = await dbContext.EmailTemplates
                .Select(item =>
                    new EmailTemplateItem
                    {
                        BodyFileID = item.FileID,
                        Subject = item.Subject,
                        EmailTemplateTypeID = item.EmailTemplateTypeID,
                        CarbonCopy = item.CarbonCopy,
                        BindCarbonCopy = item.BindCarbonCopy,
                        File = item.FileID.HasValue ? new FileData(item.File, false) : defaultFiles.ContainsKey(item.EmailTemplateTypeID) ? defaultFiles[item.EmailTemplateTypeID] : null
                    }).AsNoTracking().OrderBy(s => s.EmailTemplateTypeID).ToArrayAsync();
            // An empty table is reported as a failure with IsNotFound set, so callers such as
            // SendEmailByTemplateOption can tell it apart from an exception.
            if (result.Length == 0)
            {
                Logger.LogTrace(_messageEmailTemplateNotFound);
                ResultModel<IEnumerable<EmailTemplateItem>> emptyResult = ResultModel<IEnumerable<EmailTemplateItem>>.FailureModelResult(ErrorCode.GeneralException, _messageEmailTemplateNotFound);
                emptyResult.IsNotFound = true;
                return emptyResult;
            }
            return ResultModel<IEnumerable<EmailTemplateItem>>.SuccessModelResult(result, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<IEnumerable<EmailTemplateItem>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    /// <summary>
    /// An unknown type still returns success, with a null model; only an exception while reading
    /// the resource gives a failure.
    /// </summary>
    public ResultModel<FileData> GetDefaultTemplateByType(int type, CultureInfo cultureInfo)
    {
        try
        {
            FileData file = null;
            if (EmailTemplatesByType.TryGetValue(type, out string resourceName))
            {
                file = StaticResourceReader.FileDataFromResourceByName(resourceName, cultureInfo, withBOM: false, Logger, replaceVariables: false);
            }
            return ResultModel<FileData>.SuccessModelResult(file, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    /// <summary>
    /// Items and files are matched by position: the file at index n belongs to the item at index n.
    /// Items past the end of the file collection get no new body. Changes are saved with a single
    /// SaveChangesAsync after the loop, so an exception inside the loop leaves nothing saved.
    /// </summary>
    public async Task<ResultModel> CreateOrUpdateEmailTemplatesAsync(IFormFileCollection files, IEnumerable<EmailTemplateFull> items)
    {
        try
        {
            if (items != null)
            {
                int index = 0;
                foreach (EmailTemplateFull sourceItem in items)
                {
                    // The row is found by template type, so each type has at most one row that
                    // gets updated rather than duplicated.
                    EmailTemplate dbItem = await dbContext.EmailTemplates.FirstOrDefaultAsync(s => s.EmailTemplateTypeID == sourceItem.EmailTemplateTypeID);
                    if (dbItem == null)
                    {
                        dbItem = new EmailTemplate
                        {
                            Subject = sourceItem.Subject,
                            EmailTemplateTypeID = sourceItem.EmailTemplateTypeID,
                            CarbonCopy = sourceItem.CarbonCopy,
                            BindCarbonCopy = sourceItem.BindCarbonCopy
                        };
                        dbContext.EmailTemplates.Add(dbItem);
                    }
                    else
                    {
                        dbItem.Subject = sourceItem.Subject;
                        dbItem.EmailTemplateTypeID = sourceItem.EmailTemplateTypeID;
                        dbItem.CarbonCopy = sourceItem.CarbonCopy;
                        dbItem.BindCarbonCopy = sourceItem.BindCarbonCopy;
                        // On update, the link to the body file is replaced by the BodyFileID sent
                        // by the caller. A null value unlinks the file, and reads then fall back
                        // to the default resource. New rows get their file only through the
                        // uploaded file below.
                        dbItem.FileID = sourceItem.BodyFileID;
                    }

                    if (files.Count > index)
                    {
                        // GetFileFromFileData overwrites the File row with BodyFileID when one
                        // exists, otherwise it builds a new one. It returns null for the
                        // placeholder name "SpecialEmptyFile.html", and the row then keeps the
                        // FileID set above.
                        File file = await GetFileFromFileData(files[index], sourceItem.BodyFileID);
                        if (file != null)
                        {
                            // Setting the navigation property lets Entity Framework insert a new
                            // File on save and fill in the foreign key.
                            dbItem.File = file;
                        }
                    }

                    index++;
                }

                await dbContext.SaveChangesAsync();
            }

            return ResultModel.SuccessResult(ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    /// <summary>
    /// With a fileID set, the stored file is returned only when it was found, the lookup did not
    /// fail and it has bytes. Otherwise the method returns null without falling back to the
    /// default. The default resource is read with withBOM: true here, unlike in the listing.
    /// </summary>
    public async Task<FileData> DownloadEmailTemplate(Guid? fileID, int emailTemplateTypeID, CultureInfo cultureInfo)
    {
        if (fileID != null)
        {
            ResultModel<FileData> downloaded = await _fileService.GetAsync(fileID.Value).ConfigureAwait(false);

            if (downloaded.IsNotFound == false && downloaded.ResultCode != ResultCode.Failure && downloaded.Model?.FileValue != null && downloaded.Model.FileValue.Length > 0)
            {
                return downloaded.Model;
            }
        }
        else
        {
            if (EmailTemplatesByType.TryGetValue(emailTemplateTypeID, out string resourceName))
            {
                return StaticResourceReader.FileDataFromResourceByName(resourceName, cultureInfo, withBOM: true, Logger, replaceVariables: false);
            }
        }
        return null;
    }

    public async Task<ResultModel> SendEmailByTemplateOption(string email, CultureInfo cultureInfo, EmailUserTemplate options, string dateTimeTemplate, IFormFile testFile = null, bool isTestEmail = false)
    {
        // All templates, including their default bodies, are loaded just to pick one type. An
        // empty table or a type without a row leads to the failure at the end of the method.
        ResultModel<IEnumerable<EmailTemplateItem>> resultTemplates = await GetAllEmailTemplatesAsync(cultureInfo);
        if (resultTemplates != null && resultTemplates.IsNotFound == false && resultTemplates.Model != null)
        {
            EmailTemplateItem currentTemplateOptions = resultTemplates.Model.FirstOrDefault(a => a.EmailTemplateTypeID == (int)options.EmailTemplateType);
            if (currentTemplateOptions != null)
            {
                FileData fileData;

                // An uploaded test file takes the place of the stored or default body.
                if (testFile == null)
                {
                    fileData = await DownloadEmailTemplate(currentTemplateOptions.BodyFileID, currentTemplateOptions.EmailTemplateTypeID, cultureInfo);
                }
                else
                {
                    File file = await GetFileFromFileData(testFile, null);
                    fileData = new FileData(file, true);
                }

                if (fileData != null)
                {
                    // An empty body skips placeholder filling, but the mail is still sent with an
                    // empty body.
                    string emailBody = fileData.FileValue.Length > 0 ? Encoding.UTF8.GetString(fileData.FileValue) : string.Empty;
                    byte[] attachment = null;

                    if (string.IsNullOrWhiteSpace(emailBody) == false)
                    {
                        string qrCodeImage = string.Empty;
                        // The QR image is built only when an invite link is given and the body
                        // contains {{InviteLink}} at an index above zero. The image encodes
                        // InviteLink, while the {{InviteLink}} placeholder itself is replaced by
                        // RedirectInviteLink.
                        if (string.IsNullOrWhiteSpace(options.InviteLink) == false
                            && emailBody.IndexOf("{{InviteLink}}") > 0)
                        {
                            attachment = GetQRCodeImage(options.InviteLink);
                            if (attachment != null)
                            {
                                // The body refers to the image through this cid: URL built from
                                // the array's hash code. If image creation failed, {{QrcodeLink}}
                                // is replaced with an empty string.
                                qrCodeImage = "cid:attachID" + attachment.GetHashCode();
                            }
                        }

                        // Text values are HTML-encoded, and blank values become empty strings.
                        // ListOfVisit is inserted as given. Dates use dateTimeTemplate with the
                        // invariant culture, and a missing date takes UndefinedDateName. A null
                        // replacement removes the placeholder. GetLastName adds a leading space,
                        // so "{{FirstName}}{{LastName}}" with "Ann" and "Lee" gives "Ann Lee".
                        emailBody = emailBody
                            .Replace("{{FirstName}}", !string.IsNullOrWhiteSpace(options.FirstName) ? WebUtility.HtmlEncode(options.FirstName) : string.Empty)
                            .Replace("{{LastName}}", WebUtility.HtmlEncode(GetLastName(options.FirstName, options.LastName, options?.LocalizedParameters?.UndefinedName)))
                            .Replace("{{CompanyName}}", !string.IsNullOrWhiteSpace(options.CompanyName) ? WebUtility.HtmlEncode(options.CompanyName) : string.Empty)
                            .Replace("{{VisitorID}}", !string.IsNullOrWhiteSpace(options.UniqueID) ? WebUtility.HtmlEncode(options.UniqueID) : string.Empty)
                            .Replace("{{HostFirstName}}", !string.IsNullOrWhiteSpace(options.HostFirstName) ? WebUtility.HtmlEncode(options.HostFirstName) : string.Empty)
                            .Replace("{{HostLastName}}", WebUtility.HtmlEncode(GetLastName(options.HostFirstName, options.HostLastName, options?.LocalizedParameters?.UndefinedHostName)))
                            .Replace("{{ExpArrivalDate}}", (options.ExpArrivalDate != null) ? options.ExpArrivalDate.Value.ToString(dateTimeTemplate, CultureInfo.InvariantCulture) : options?.LocalizedParameters?.UndefinedDateName)
                            .Replace("{{ArrivalDate}}", (options.ArrivalDate != null) ? options.ArrivalDate.Value.ToString(dateTimeTemplate, CultureInfo.InvariantCulture) : options?.LocalizedParameters?.UndefinedDateName)
                            .Replace("{{QrcodeLink}}", qrCodeImage)
                            .Replace("{{InviteLink}}", !string.IsNullOrWhiteSpace(options.RedirectInviteLink) ? WebUtility.HtmlEncode(options.RedirectInviteLink) : string.Empty)
                            .Replace("{{ListOfVisit}}", options.ListOfVisit);
                    }
                    // Returns null unless the mail is a visitor invite with the calendar flag set;
                    // the template subject becomes the event summary.
                    string icsFileContent = CreateICSAttachment(email, options, cultureInfo, currentTemplateOptions.Subject);
                    return await EmailSendProcessing(email, currentTemplateOptions, null, emailBody, icsFileContent, attachment, isTestEmail);
                }
            }
        }

        // Reached when templates could not be loaded, the type has no row, or no body could be
        // obtained.
        Logger.LogInformation("Create: EmailOption is not filled");
        return ResultModel.FailureResult(ErrorCode.EmailTemplateIncorrect);
    }

    /// <summary>
    /// Sends a fixed test body from the "TestEmail" resource with no carbon copy settings. The SMTP
    /// client options come from the test option, so the settings under test are used for this send.
    /// </summary>
    public async Task<ResultModel> SmtpSendingTestEmail(SmtpClientTestOption option, CultureInfo cultureInfo)
    {
        FileData fileData = StaticResourceReader.FileDataFromResourceByName("TestEmail", cultureInfo, withBOM: true, Logger, replaceVariables: false);
        string emailBody = fileData.FileValue.Length > 0 ? Encoding.UTF8.GetString(fileData.FileValue) : string.Empty;
        return await EmailSendProcessing(option.TestReceiver, new EmailTemplateItem
        {
            Subject = "Visitor Management test mail",
            TestReceiver = option.TestReceiver
        }, ModelSelector.ToSmtpClientOption(option), emailBody, null, null, true);
    }

    /// <summary>
    /// Fills every placeholder with sample values and sets arrival and departure dates relative to
    /// now. The uploaded file, if any, replaces the template body, and the mail is marked as a
    /// test.
    /// </summary>
    public async Task<ResultModel> EmailTemplateSendingTestEmail(IFormFile file, EmailTemplateTestReceiver item, LocalizedParameters localizedParameters, CultureInfo currentCulture, string dateTimeTemplate)
    {
        return await SendEmailByTemplateOption(item.TestReceiver, currentCulture, new EmailUserTemplate
        {
            LastName = "TestLastName",
            FirstName = "TestFirstName",
            CompanyName = "TestCompanyName",
            HostFirstName = "TestHostFirstName",
            HostLastName = "TestHostLastName",
            HostEmail = "TestHostEmail",
            UniqueID = "ZXCVB",
            ExpArrivalDate = DateTime.Now.AddDays(30),
            ExpDepartureDate = DateTime.Now.AddDays(20),
            InviteLink = "https://QRCodeLink",
            RedirectInviteLink = "https://QRCodeLink",
            EmailTemplateType = (EmailTemplateTypeEnum)item.EmailTemplateTypeID,
            LocalizedParameters = localizedParameters,
            ArrivalDate = DateTime.Now,
            IsAttachedICalendarFile = item.IsAttachedICalendarFile
        }, dateTimeTemplate, file, isTestEmail: true);
    }

    /// <summary>
    /// Receivers are derived by EmailMessageOption from the address and the template's carbon copy
    /// settings. With no receivers nothing is sent and success is returned. A non-success result
    /// from the SMTP service is logged and returned unchanged.
    /// </summary>
    private async Task<ResultModel> EmailSendProcessing(string email, EmailTemplateItem currentTemplateOptions, SmtpClientOption smtpClientOption, string contentTemplate, string icsFileContent, byte[] attachment, bool isTestEmail)
    {
        EmailMessageOption messageOption = new(email, currentTemplateOptions.CarbonCopy, currentTemplateOptions.BindCarbonCopy)
        {
            Subject = currentTemplateOptions.Subject,
            Content = contentTemplate,
            IcsFileContent = icsFileContent,
            IsTestEmail = isTestEmail,
            Attachment = attachment,
        };

        if (messageOption.Receivers.Count > 0)
        {
            ResultModel sendingResult = await _smtpSender.SentEmail(messageOption, smtpClientOption);

            if (sendingResult.ResultCode != ResultCode.Success)
            {
                Logger.LogInformation("Create: Smtp server is not configured");
                return sendingResult;
            }
        }
        return ResultModel.SuccessResult(ErrorCode.NoError);
    }

    private string CreateICSAttachment(string email, EmailUserTemplate options, CultureInfo cultureInfo, string subject)
    {
        if (options.IsAttachedICalendarFile && options.EmailTemplateType == EmailTemplateTypeEnum.InviteVisitor)
        {
            DateTime currentDate = DateTime.Now;
            TimeZoneInfo cdt = TimeZoneInfo.Local;
            // Only the first adjustment rule of the local zone is used; a zone without rules (such
            // as UTC) gets a STANDARD block with its base offset and no DAYLIGHT block.
            var comparingDates = TimeZoneInfo.Local.GetAdjustmentRules()?.FirstOrDefault();

            // RRULE day codes (SU, MO …) are the invariant culture's shortest day names, whatever
            // the mail's culture.
            var dtfi = DateTimeFormatInfo.InvariantInfo;
            // The base offset plus the rule's daylight delta becomes the daylight offset of the
            // VTIMEZONE block, whether the server is in standard or daylight time now.
            var currectOffset = cdt.BaseUtcOffset + (comparingDates?.DaylightDelta ?? TimeSpan.Zero);
            // localTimezone is the daylight offset and currentTimezone the standard one. For
            // example, a base offset of +01:00 with a one-hour delta gives "+0200" and "+0100".
            // STANDARD goes from daylight to standard time, and DAYLIGHT goes back.
            string localTimezone = GetTimezoneOffset(currectOffset);
            string currentTimezone = GetTimezoneOffset(cdt.BaseUtcOffset);
            // Times are written as local wall-clock values without Z, to be read against the TZID
            // below. They are left empty when the date is missing, and the matching DTEND or
            // DTSTART line is then omitted.
            string exitTime = options.ExpDepartureDate != null ? $"{options.ExpDepartureDate.Value:yyyyMMddTHHmmss}" : string.Empty;
            string enterTime = options.ExpArrivalDate != null ? $"{options.ExpArrivalDate:yyyyMMddTHHmmss}" : string.Empty;

            StringBuilder builder = new();
            builder.AppendLine("BEGIN:VCALENDAR");
            // The PRODID ends with the mail culture's two-letter language code in upper case, for
            // example "DE".
            builder.AppendLine($"PRODID:-//Microsoft Corporation//Outlook 16.0 MIMEDIR//{cultureInfo.TwoLetterISOLanguageName.ToUpper()}");
            builder.AppendLine("VERSION:2.0");
            builder.AppendLine("METHOD:PUBLISH");
            builder.AppendLine("X-MS-OLK-FORCEINSPECTOROPEN:TRUE");

            builder.AppendLine("BEGIN:VTIMEZONE");
            builder.AppendLine($"TZID:{cdt.StandardName}");
            builder.AppendLine("BEGIN:STANDARD");
            // TransitionTime.TimeOfDay carries only a time on the date 0001-01-01, so this prints
            // something like 00010101T030000. With no adjustment rule, DateTime.MinValue prints
            // 00010101T000000.
            builder.AppendLine($"DTSTART:{(comparingDates?.DaylightTransitionEnd.TimeOfDay ?? DateTime.MinValue):yyyyMMddTHHmmss}");
            if (comparingDates != null)
                builder.AppendLine(GetParametersByAdjustmentRules(comparingDates.DaylightTransitionEnd, dtfi));
            builder.AppendLine($"TZOFFSETFROM:{localTimezone}");
            builder.AppendLine($"TZOFFSETTO:{currentTimezone}");
            builder.AppendLine("END:STANDARD");
            if (comparingDates != null)
            {
                builder.AppendLine("BEGIN:DAYLIGHT");
                builder.AppendLine($"DTSTART:{comparingDates.DaylightTransitionStart.TimeOfDay:yyyyMMddTHHmmss}");
                builder.AppendLine(GetParametersByAdjustmentRules(comparingDates.DaylightTransitionStart, dtfi));
                builder.AppendLine($"TZOFFSETFROM:{currentTimezone}");
                builder.AppendLine($"TZOFFSETTO:{localTimezone}");
                builder.AppendLine("END:DAYLIGHT");
            }
            builder.AppendLine("END:VTIMEZONE");

            builder.AppendLine("BEGIN:VEVENT");
            // The recipient and the host are both listed as attendees. Their names are inserted as
            // given, without escaping.
            builder.AppendLine($"ATTENDEE;CN=\"{options.FirstName} {options.LastName}\";RSVP=TRUE:mailto:{email}");
            builder.AppendLine($"ATTENDEE;CN=\"{options.HostFirstName} {options.HostLastName}\";RSVP=TRUE:mailto:{options.HostEmail}");
            builder.AppendLine("CLASS:PUBLIC");
            builder.AppendLine($"CREATED:{currentDate:yyyyMMddTHHmmssZ}");
            // The plain description holds only an escaped line break.
            builder.AppendLine("DESCRIPTION: \\n");

            if (options.ExpDepartureDate != null)
            {
                builder.AppendLine($"DTEND;TZID=\"{cdt.StandardName}\":{exitTime}");
            }

            builder.AppendLine($"DTSTAMP:{DateTime.UtcNow:yyyyMMddTHHmmssZ}");

            if (options.ExpArrivalDate != null)
            {
                builder.AppendLine($"DTSTART;TZID=\"{cdt.StandardName}\":{enterTime}");
            }

            builder.AppendLine($"LAST-MODIFIED:{DateTime.UtcNow:yyyyMMddTHHmmssZ}");
            builder.AppendLine($"LOCATION:{options.Location}");
            builder.AppendLine("PRIORITY:5");
            builder.AppendLine("SEQUENCE:0");
            builder.AppendLine($"SUMMARY;LANGUAGE={cultureInfo.TwoLetterISOLanguageName}:{subject}");
            builder.AppendLine("TRANSP:OPAQUE");
            // A new UID on every call makes each mail a separate event for calendar clients.
            builder.AppendLine($"UID:{Guid.NewGuid()}");
            builder.AppendLine("X-ALT-DESC;FMTTYPE=text/html:{{EmailBodyDescriptionFromTemplate}}");
            builder.AppendLine("X-MICROSOFT-CDO-BUSYSTATUS:BUSY");
            builder.AppendLine("X-MICROSOFT-CDO-IMPORTANCE:1");
            builder.AppendLine("X-MICROSOFT-DISALLOW-COUNTER:FALSE");
            builder.AppendLine("X-MS-OLK-AUTOFILLLOCATION:FALSE");
            builder.AppendLine("X-MS-OLK-CONFTYPE:0");
            // Adds a display reminder 15 minutes before the event start.
            builder.AppendLine("BEGIN:VALARM");
            builder.AppendLine("TRIGGER:-PT15M");
            builder.AppendLine("ACTION:DISPLAY");
            builder.AppendLine("DESCRIPTION:Reminder");
            builder.AppendLine("END:VALARM");

            builder.AppendLine("END:VEVENT");
            builder.AppendLine("END:VCALENDAR");

            return builder.ToString();
        }
        return null;
    }

    private static string GetParametersByAdjustmentRules(TimeZoneInfo.TransitionTime transitionTime, DateTimeFormatInfo dtfi)
    {
        // Example: Week 2, Sunday, March gives "BYDAY=2SU;BYMONTH=3"; week 5 (the last one) gives
        // -1, which counts from the end of the month.
        return $"RRULE:FREQ=YEARLY;BYDAY={(transitionTime.Week == 5 ? -1 : transitionTime.Week)}{dtfi.GetShortestDayName(transitionTime.DayOfWeek).ToUpper()};BYMONTH={transitionTime.Month}";
    }

    /// <summary>
    /// Formats hours and minutes separately as absolute values behind one sign. For example, -03:30
    /// gives "-0330", 05:45 gives "+0545" and zero gives "+0000".
    /// </summary>
    private string GetTimezoneOffset(TimeSpan currentOffset)
    {
        string offsetSign = currentOffset < TimeSpan.Zero ? "-" : "+";
        return $"{offsetSign}{Math.Abs(currentOffset.Hours):00}{Math.Abs(currentOffset.Minutes):00}";
    }

    private byte[] GetQRCodeImage(string linkMoblie)
    {
        try
        {
            // The link is encoded as a 350 by 350 matrix, rendered to a bitmap, made transparent
            // where it is white and saved as PNG bytes.
            QRCodeWriter qrCodeWriter = new();
            BitMatrix byteMatrix = qrCodeWriter.encode(linkMoblie, BarcodeFormat.QR_CODE, 350, 350);
            BarcodeWriter<System.Drawing.Bitmap> barcodeWriter = new()
            {
                Options =
                    {
                        Margin = 20
                    },
                Renderer = new BitmapRenderer()
            };
            using System.Drawing.Bitmap bitmap = barcodeWriter.Write(byteMatrix);
            bitmap.MakeTransparent(System.Drawing.Color.White);
            using System.IO.MemoryStream memoryStream = new();
            bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            return memoryStream.ToArray();
        }
        catch (Exception ex)
        {
            // On any error the failure is logged and null is returned, so the caller leaves the QR
            // placeholder empty and sends no image.
            Logger.LogError(ex, ex.Message);
        }
        return null;
    }

    /// <summary>
    /// Returns the text that follows the first name. Both names blank gives the localized undefined
    /// text, which may be null. A blank last name gives "". A blank first name gives "Lee".
    /// Otherwise the result is " Lee", with the space separating it from the first name.
    /// </summary>
    private static string GetLastName(string firstName, string lastName, string undefinedLocalizationText)
    {
        if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName))
        {
            return undefinedLocalizationText;
        }
        if (string.IsNullOrWhiteSpace(lastName))
        {
            return string.Empty;
        }
        if (string.IsNullOrWhiteSpace(firstName))
        {
            return lastName;
        }
        return " " + lastName;
    }

    /// <summary>
    /// Turns an uploaded file into a File entity. A null upload or the placeholder name
    /// "SpecialEmptyFile.html" gives null. A tracked row with bodyFileID is overwritten in place
    /// and saved by the caller's next SaveChangesAsync. Otherwise a new, unattached File is
    /// returned.
    /// </summary>
    private async Task<File> GetFileFromFileData(IFormFile sourceFile, Guid? bodyFileID)
    {
        if (sourceFile == null || sourceFile.FileName.Equals("SpecialEmptyFile.html", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        File file = await dbContext.Files.FirstOrDefaultAsync(a => a.FileID == bodyFileID);
        if (file == null)
        {
            // The content type, name and bytes come from the upload, the creation date is the
            // current UTC time, and the size is the upload length cast to int.
            file = new File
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
            file.ContentType = sourceFile.ContentType;
            file.OriginalName = sourceFile.FileName;
            file.FileValue = sourceFile.SaveAs();
            file.CreationDate = DateTimeOffset.UtcNow;
            file.Size = (int)sourceFile.Length;
        }
        return file;
    }
}
