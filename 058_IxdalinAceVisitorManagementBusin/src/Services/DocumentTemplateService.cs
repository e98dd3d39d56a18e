/*
 * Builds visitor pass and badge documents from a template, which is either a stored file or a
 * built-in DOCX resource chosen by culture. It also checks custom templates before they are
 * stored. GetTemplateForVisitAsync loads the template through GetTemplateAsync and fetches the
 * visit. FillTemplateForVisitor then replaces the {{...}} tokens with visitor values: Word files
 * go through WordTemplateService, and any other content is handled as UTF-8 text that gets
 * HTML-encoded values and a print script. SaveCustomTemplateAsync rejects empty uploads and any
 * template that still holds a {{...}} token once the supported placeholders are removed. Most
 * failures are returned as ResultModel values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public class DocumentTemplateService : BaseService<DocumentTemplateService>, IDocumentTemplateService
    {
        #region Const
        /// <summary>
        /// Added to the end of filled non-Word templates so the browser opens its print dialog when
        /// it renders the page.
        /// </summary>
        public const string JsPrintScript = "<script type=\"text/javascript\">" +
                                             "	window.print(); " +
                                             "</script>";

        /// <summary>
        /// The lazy quantifier makes "{{A}} x {{B}}" give two matches, "{{A}}" and "{{B}}", rather
        /// than one that spans both. Because "." does not match a newline, a token split across
        /// lines is not found.
        /// </summary>
        public const string PlaceholderPattern = @"\{\{(.+?)\}\}";

        /// <summary>
        /// Word templates are recognised only by this exact content type. A .docx uploaded with any
        /// other content type is read as UTF-8 text.
        /// </summary>
        private const string WordDocumentContentType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";

        #endregion

        #region Fields
        private readonly IFileService _fileService;

        private readonly IVisitService _visitService;

        #endregion

        #region Constructors
        public DocumentTemplateService(IFileService fileService, IVisitService visitService, ILogger<DocumentTemplateService> logger, VMContext dbContext)
            : base(logger, dbContext)
        {
            _fileService = fileService;
            _visitService = visitService;
        }
        #endregion

        #region IDocumentTemplateService members
        /// <summary>
        /// Uses the stored file when fileId is set and not Guid.Empty. Otherwise it uses the
        /// built-in template for templateType and cultureInfo. A failed file lookup is passed back
        /// unchanged. Exceptions are logged and become a GeneralException failure, including the
        /// ArgumentOutOfRangeException thrown for an unsupported templateType.
        /// </summary>
        public async Task<ResultModel<FileData>> GetTemplateAsync(Guid? fileId, CultureInfo cultureInfo, DocumentTemplateTypeEnum templateType)
        {
            try
            {
                FileData visitorFileData;
                if (fileId.HasValue && fileId != Guid.Empty)
                {
                    var fileGetResult = await _fileService.GetAsync(fileId.Value);
                    if (fileGetResult.ResultCode == ResultCode.Success)
                    {
                        visitorFileData = fileGetResult.Model;
                    }
                    else
                    {
                        var message = $"Document template File {fileId} not found";
                        Logger.LogInformation(message);
                        return fileGetResult;
                    }
                }
                else
                {
                    visitorFileData = GetFileDataFromResourceByName(cultureInfo, templateType);
                }

                return ResultModel<FileData>.SuccessModelResult(visitorFileData, ErrorCode.NoError);
            }
            catch (Exception fileNotFoundException)
            {
                Logger.LogError(fileNotFoundException, fileNotFoundException.Message);
                return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, fileNotFoundException.Message);
            }
        }

        /// <summary>
        /// Runs three steps in order: template, visit, then fill, and the first failure ends the
        /// call. A failed or empty visit lookup is rewrapped as not-found, keeping the visit
        /// service's error code and errors. FillTemplateForVisitor runs outside any try block, so
        /// an exception it throws reaches the caller.
        /// </summary>
        public async Task<ResultModel<FileData>> GetTemplateForVisitAsync(Guid? fileId, Guid visitId, CultureInfo cultureInfo, String dateTimeTemplate, DocumentTemplateTypeEnum templateType, Type resourcesType)
        {
            var visitorFileResult = await GetTemplateAsync(fileId, cultureInfo, templateType);
            if (visitorFileResult == null || visitorFileResult.ResultCode == ResultCode.Failure)
            {
                return visitorFileResult;
            }


            var visitorResult = await _visitService.GetAsync(visitId);
            if (visitorResult.ResultCode != ResultCode.Success || visitorResult.Model == null)
            {
                return ResultModel<FileData>.FailureModelResultIsNotFound(visitorResult.ErrorCode, visitorResult.Errors);
            }

            var resultModel = FillTemplateForVisitor(visitorFileResult.Model, visitorResult.Model, dateTimeTemplate, templateType, resourcesType, cultureInfo);
            if (resultModel.ResultCode == ResultCode.Failure)
            {
                return ResultModel<FileData>.FailureModelResult(resultModel.ErrorCode, resultModel.Errors);
            }

            return resultModel;
        }

        /// <summary>
        /// A null or zero-length upload fails with FileCanNotBeEmpty before its content is read.
        /// The file is stored only after the placeholder check passes, and any exception becomes a
        /// GeneralException failure.
        /// </summary>
        public async Task<ResultModel<FileData>> SaveCustomTemplateAsync(IFormFile file)
        {
            try
            {
                if ((file == null) || (file.Length <= 0))
                {
                    Logger.LogInformation("Visitor Pass template File can not be empty");
                    return ResultModel<FileData>.FailureModelResult(ErrorCode.FileCanNotBeEmpty);
                }

                var resultModel = ValidateTemplatePlaceholders(file);

                if (resultModel.ResultCode == ResultCode.Failure)
                {
                    return ResultModel<FileData>.FailureModelResult(resultModel.ErrorCode, resultModel.Errors);
                }

                return await _fileService.SaveFileAsync(file);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
        #endregion
        #region Validators
        /// <summary>
        /// Extracts all placeholders based on a regular expression.
        /// Removes all supported placeholders and verifies remaining values.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private ResultModel ValidateTemplatePlaceholders(IFormFile file)
        {
            var contentTemplateBytes = file.SaveAs();
            string contentTemplate;
            MatchCollection matches;
            // Word uploads are checked against the text extracted from the document. Other uploads
            // are decoded as UTF-8 as they are, so HTML markup inside a token stays in the checked
            // text.
            if (file.ContentType == WordDocumentContentType)
            {
                using (var wordTemplateService = new WordTemplateService(contentTemplateBytes))
                {
                    contentTemplate = wordTemplateService.GetDocumentContent();
                }
            }
            else
            {
                contentTemplate = contentTemplateBytes.Length == 0 ? string.Empty : System.Text.Encoding.UTF8.GetString(contentTemplateBytes);
            }

            if (string.IsNullOrWhiteSpace(contentTemplate))
            {
                Logger.LogInformation("Visitor Pass template is empty");
                return ResultModel.FailureResult(ErrorCode.FileCanNotBeEmpty, "Visitor Pass template is empty");
            }

            // The supported tokens are the public string constants of PlaceholdersTemplate. They
            // are removed ignoring case, so any token left afterwards is unsupported. For example,
            // if the constants include "{{FirstName}}", then "Hi {{firstname}} {{Badge}}" reduces
            // to "Hi  {{Badge}}", and "{{Badge}}" is reported.
            var templatePlaceholders = typeof(PlaceholdersTemplate).GetAllPublicConstantValues<string>();

            foreach (var templatePlaceholder in templatePlaceholders)
            {
                contentTemplate = contentTemplate.Replace(templatePlaceholder, string.Empty, StringComparison.CurrentCultureIgnoreCase);
            }

            Regex regexPlaceholder = new Regex(PlaceholderPattern);
            matches = regexPlaceholder.Matches(contentTemplate);

            if (matches.Count > 0)
            {
                // Each unmatched token is passed through StripHtmlPlaceholder and joined with
                // commas, and that list becomes the error text.
                var incorrectPlaceholders = string.Join(",", matches.Select(m => StripHtmlPlaceholder(m.Value)));
                Logger.LogInformation($"Visitor Pass template contains not supported placeholder(s):{incorrectPlaceholders}");
                return ResultModel.FailureResult(ErrorCode.TemplatePlaceholderIncorrect, incorrectPlaceholders);
            }

            return ResultModel.SuccessResult(ErrorCode.NoError);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Removes html tags from a string(to hide HTML tags from the html-formatted document)
        /// Replaces all "{{", "}}" with "{{@", "@}}"("@" is here a special character to re-insert the html tags again)
        /// </summary>
        /// <param name="input">Input string</param>
        /// <param name="specialCharacter">Special character is used to remove html tags (default is ▯);</param>
        /// <returns>String without html tags</returns>
        private static string StripHtmlPlaceholder(string input, char specialCharacter = '▯')
        {
            const char leftBracket = '<';
            const char rightBracket = '>';

            // Do not modify input value, except placeholders with html tags
            if (input.IndexOfAny(new[] { leftBracket, rightBracket }) < 0)
            {
                return input;
            }

            // The lazy "<.*?>" removes each tag separately, and the marker is placed inside the
            // braces. For example, "{{<b>Name</b>}}" becomes "{{Name}}" and then "{{▯Name▯}}".
            // Input with no angle brackets is returned earlier with no marker.
            return Regex.Replace(input, leftBracket + ".*?" + rightBracket, string.Empty)
                .Replace("{{", "{{" + specialCharacter)
                .Replace("}}", specialCharacter + "}}");
        }

        /// <summary>
        /// Replace placeholders in html with data
        /// </summary>
        /// <param name="fileData">FileData with template</param>
        /// <param name="visitor">Visitor pass data</param>
        /// <param name="dateTimeTemplate"></param>
        /// <param name="templateType"></param>
        /// <param name="resourcesType"></param>
        /// <param name="cultureInfo"></param>
        /// <returns>FileData with changed content</returns>
        private ResultModel<FileData> FillTemplateForVisitor(FileData fileData, VisitShort visitor, String dateTimeTemplate, DocumentTemplateTypeEnum templateType, Type resourcesType, CultureInfo cultureInfo)
        {
            MemoryStream resultStream;
            // Copies the metadata only. FileValue is set in each branch below, and for non-Word
            // templates FileName stays the template's own name.
            var resultFileData = new FileData
            {
                FileID = fileData.FileID,
                FileName = fileData.FileName,
                ExpirationDate = fileData.ExpirationDate,
                Comment = fileData.Comment,
                ContentType = fileData.ContentType
            };

            // An empty template fails here, before the content type is checked, so neither branch
            // runs on zero bytes.
            if (fileData.FileValue.Length == 0)
            {
                Logger.LogInformation("Visitor Pass template is empty");
                return ResultModel<FileData>.FailureModelResult(ErrorCode.FileCanNotBeEmpty, "Visitor Pass template is empty");
            }

            if (fileData.ContentType == WordDocumentContentType)
            {
                using (var templateService = new WordTemplateService(fileData.FileValue))
                {
                    // Any template type other than VisitorPass is named as a badge. For example, a
                    // pass for VisitorUniqueID "V123" is named "VisitorPass-V123.docx".
                    var templateWordType = templateType == DocumentTemplateTypeEnum.VisitorPass ? "VisitorPass" : "VisitorBadge";

                    // Values are passed to the Word document without HTML encoding, because this
                    // branch produces no HTML.
                    var textPlaceholders = GetTextPlaceholders(visitor, dateTimeTemplate).Select(item => new WordTemplateService.TextPlaceholder(item.Item1, item.Item2));
                    resultStream = templateService.CreateDocument(textPlaceholders);
                    resultFileData.FileName = templateWordType +"-"+ visitor.VisitorUniqueID +".docx";
                    resultFileData.FileValue = resultStream.ToArray();
                }
            }
            else
            {
                string contentTemplate = Encoding.UTF8.GetString(fileData.FileValue);

                // Values are HTML-encoded so visitor text cannot inject markup; placeholders are
                // matched ignoring case here, as in validation.
                GetTextPlaceholders(visitor, dateTimeTemplate).ForEach(item => contentTemplate = contentTemplate.Replace(item.Item1, WebUtility.HtmlEncode(item.Item2), StringComparison.CurrentCultureIgnoreCase));

                // Added after all other content, even after a closing html tag.
                contentTemplate += JsPrintScript;

                resultFileData.FileValue = Encoding.UTF8.GetBytes(contentTemplate);
            }

            return ResultModel<FileData>.SuccessModelResult(resultFileData, ErrorCode.NoError);
        }


        /// <summary>
        /// Get standard template in resources (With template in DOCX format)
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <param name="templateType"></param>
        /// <returns></returns>
        private FileData GetFileDataFromResourceByName(CultureInfo cultureInfo, DocumentTemplateTypeEnum templateType)
        {

            // Only VisitorPass and VisitorBadge have built-in resources. Any other value throws
            // here, and GetTemplateAsync turns that into a failure result.
            switch (templateType)
            {
                case DocumentTemplateTypeEnum.VisitorPass:
                    return StaticResourceReader.FileDataFromResourceByName("VisitorPassDOCX", cultureInfo, true, Logger, false);
                case DocumentTemplateTypeEnum.VisitorBadge:
                    return StaticResourceReader.FileDataFromResourceByName("VisitorBadgeDOCX", cultureInfo, true, Logger, false);
                default:
                    throw new ArgumentOutOfRangeException($"Unknown templateType: {templateType}");
            }
        }

        /// <summary>
        /// Each pair is an exact token and its value, and they are applied in array order. Blank
        /// names become empty strings. The dates use dateTimeTemplate with the invariant culture,
        /// so the caller's cultureInfo does not change their format, and a missing date gives an
        /// empty string.
        /// </summary>
        private IEnumerable<Tuple<String, String>> GetTextPlaceholders(VisitShort visitor, String dateTimeTemplate)
        {
            return new[]
            {
                new Tuple<String, String>("{{FirstName}}", !String.IsNullOrWhiteSpace(visitor.FirstName) ? visitor.FirstName : String.Empty),
                new Tuple<String, String>("{{LastName}}", GetLastName(visitor.FirstName, visitor.LastName) ),
                new Tuple<String, String>("{{CompanyName}}", !String.IsNullOrWhiteSpace(visitor.CompanyName) ? visitor.CompanyName : string.Empty),
                new Tuple<String, String>("{{HostFirstName}}", !String.IsNullOrWhiteSpace(visitor.HostFirstName) ? visitor.HostFirstName : string.Empty),
                new Tuple<String, String>("{{HostLastName}}", GetLastName(visitor.HostFirstName, visitor.HostLastName)),
                new Tuple<String, String>("{{VisitorID}}", visitor.VisitorUniqueID),
                new Tuple<String, String>("{{ExpArrivalDate}}", visitor.ExpArrival.HasValue ? visitor.ExpArrival.Value.ToString(dateTimeTemplate, CultureInfo.InvariantCulture) : string.Empty),
                new Tuple<String, String>("{{ArrivalDate}}", visitor.Arrival.HasValue ? visitor.Arrival.Value.ToString(dateTimeTemplate, CultureInfo.InvariantCulture): string.Empty)

            };
        }

        /// <summary>
        /// Adds a leading space only when there is also a first name, so
        /// "{{FirstName}}{{LastName}}" gives "Ann Lee". With only "Lee" the result is "Lee", and
        /// with a blank last name it is empty whatever the first name is.
        /// </summary>
        private string GetLastName(string firstName, string lastName)
        {
            if (String.IsNullOrWhiteSpace(firstName) && String.IsNullOrWhiteSpace(lastName))
            {
                return string.Empty;
            }

            return String.IsNullOrWhiteSpace(lastName) ? string.Empty : !String.IsNullOrWhiteSpace(firstName) ? " " + lastName : lastName;
        }
        #endregion
    }
}
