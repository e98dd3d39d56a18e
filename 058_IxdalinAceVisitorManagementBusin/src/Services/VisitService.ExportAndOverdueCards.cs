/*
 * Exports filtered visits to Excel or delimited CSV and also answers two visit checks.
 * ExportVisits filters the visit query, keeps only the export fields the caller's configuration
 * switches on, and builds a shared export configuration whose converter localizes enum-like values
 * and formats dates. It then wraps a format-specific provider in a stream, so rows are produced as
 * the caller reads it. ShouldSendEmailToHostAboutCheckin detects a first valid arrival on a visit
 * that has a host, and GetCardOverdueAsync lists visits filtered by the overdue-card icon status.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notification;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Resources;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using System.Text.Json;
using System.Net.Http.Headers;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {

        /// <summary>
        /// Pairs an exported property name with an optional configuration key; with no key the
        /// field is always exported.
        /// </summary>
        private class ExportField
        {
            public string Name { get; private set; }

            public string ConfigurationName { get; private set; }

            public ExportField(string name, string configurationName = null)
            {
                Name = name;
                ConfigurationName = configurationName;
            }
        }


        /// <summary>
        /// Export visits by properties
        /// </summary>
        /// <returns></returns>
        public Stream ExportVisits(FilterControlVisit filter, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, string dateTimeTemplate, CultureInfo cultureInfo, int browserOffset, Type resourcesType, ExportEnum exportType, CancellationToken cancellationToken)
        {
            // browserOffset is in minutes, so 120 gives a two-hour offset, later applied to every
            // DateTimeOffset value.
            var offset = new TimeSpan(0, browserOffset, 0);

            var query = GetFilterControlVisit(filter ?? new FilterControlVisit());

            var resource = new ResourceManager(resourcesType);

            // A field is kept when it has no configuration key, or when its key is in fieldAccess
            // with a value of "1". A key missing from fieldAccess yields a default pair whose null
            // Value excludes the field.
            var exportFields = _exportFields
                .GroupJoin(fieldAccess, e => e.ConfigurationName, c => c.Key, (export, config) => new { Export = export, Config = config.FirstOrDefault() })
                .Where(a => a.Export.ConfigurationName == default || a.Config.Value?.Value == "1")
                .Select(a => a.Export);

            // The same base settings feed every format, so headers, limits and value conversion
            // match across Excel and CSV.
            ExportConfiguration baseConfig = new()
            {
                MaxSourceRowCount = 10_000,
                IncludedFields = exportFields.Select(e => e.Name),
                AllowHeaderRow = true,
                GetHeader = name => resource.GetString(name, cultureInfo) ?? name,
                ConvertFieldValueToString = (obj, propertyInfo) =>
                {
                    if (obj is null) return string.Empty;

                    switch (propertyInfo.Name)
                    {
                        case nameof(VisitExport.Status):
                            {
                                // Status is localized through a resource key like "Status_" plus
                                // the value's text, falling back to that raw text.
                                return resource.GetString("Status_" + obj.ToString(), cultureInfo) ?? obj.ToString();
                            }
                        case nameof(VisitExport.Gender):
                            {
                                // The boxed value is cast to int; an empty gender name gives an
                                // empty cell instead of a resource lookup.
                                var gender = ((int)obj).GetGenderName();
                                return gender == string.Empty ? string.Empty : resource.GetString(gender, cultureInfo);
                            }
                        case nameof(VisitExport.Document):
                            {
                                var document = ((int)obj).GetDocumentName();
                                return document == string.Empty ? string.Empty : resource.GetString(document, cultureInfo);
                            }
                    }

                    // normalize type to handle with nullable type
                    var typeOf = propertyInfo.PropertyType;

                    // Unwrapping Nullable lets a DateTime? or DateTimeOffset? property reach the
                    // date cases by its underlying type name; the boxed value is already the
                    // underlying type, so the casts work.
                    if (typeOf.IsGenericType && typeOf.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        typeOf = typeOf.GetGenericArguments()[0];
                    }

                    switch (typeOf.Name)
                    {
                        case nameof(DateTime):
                            // DateTime values are formatted as stored, with no browser offset
                            // applied.
                            return ((DateTime)obj).ToString(dateTimeTemplate, CultureInfo.InvariantCulture);
                        case nameof(DateTimeOffset):
                            {
                                // For example, 10:00 at +00:00 with a 120-minute offset becomes
                                // 12:00 at +02:00 before formatting.
                                var dto = ((DateTimeOffset)obj).ToOffset(offset);
                                return dto.ToString(dateTimeTemplate, CultureInfo.InvariantCulture);
                            }
                    }
                    return obj.ToString();
                }
            };


            IExportSourceProvider exportSource = null;

            switch (exportType)
            {
                case ExportEnum.ExportToExcel:
                    // Each branch projects the untracked query to VisitExport rows, and each
                    // passes the cancellation token to its provider.
                    exportSource = new ExcelExportSourceProvider<VisitExport>(query.AsNoTracking().ToVisitFull<VisitExport>().AsQueryable(), cancellationToken, new ExcelExportConfiguration(baseConfig) { SheetName = "Visits" });
                    break;
                case ExportEnum.ExportToCSVSemicolonDelimited:
                    exportSource = new CsvExportSourceProvider<VisitExport>(query.AsNoTracking().ToVisitFull<VisitExport>().AsQueryable(), cancellationToken, new CsvExportConfiguration(baseConfig));
                    break;
                case ExportEnum.ExportToCSVCommaDelimited:
                    // The comma is added to the special characters so that it matches the new
                    // separator.
                    exportSource = new CsvExportSourceProvider<VisitExport>(query.AsNoTracking().ToVisitFull<VisitExport>().AsQueryable(), cancellationToken, new CsvExportConfiguration(baseConfig)
                    {
                        SpecialCharacters = new char[] { '"', '\r', '\n', ',' },
                        FieldSeparator = ','
                    });
                    break;
            }

            // Nothing is read from the query here; the stream draws rows from the provider as it
            // is consumed.
            return new ExportStream(exportSource);
        }

        /// <summary>
        /// Returns true only for a visit with a host when the old arrival is missing or at a
        /// DateTimeOffset bound and the new arrival lies strictly between them. For example, old
        /// arrival null and new arrival now gives true, while two set arrivals give false.
        /// </summary>
        public bool ShouldSendEmailToHostAboutCheckin(VisitFull oldVisit, VisitShort newVisit)
        {
            if (string.IsNullOrEmpty(newVisit.ACEHostPersonID))
            {
                return false;
            }

            if ((oldVisit?.Arrival is null || oldVisit.Arrival <= DateTimeOffset.MinValue || oldVisit.Arrival >= DateTimeOffset.MaxValue) && (newVisit?.Arrival is not null && newVisit.Arrival > DateTimeOffset.MinValue && newVisit.Arrival < DateTimeOffset.MaxValue))
            {
                return true;
            }

            return false;
        }
        public async Task<ResultModel<List<VisitShort>>> GetCardOverdueAsync()
        {
            // The filter selects visits by the "CardOverdue" icon status in latest-first order,
            // projected to short visits.
            var query = GetFilterControlVisit(new FilterControlVisit() { IconStatus = "CardOverdue", IsLatestSort = true }).AsNoTracking().ToVisitShort<VisitShort>();
            var result = await query.ToListAsync();

            // The result is always a success, holding an empty list when no visit matches.
            return ResultModel<List<VisitShort>>.SuccessModelResult(result, ErrorCode.NoError);
        }
    }
}
