/*
 * Query options for a visit list: paging, a free-text search, status, date and card filters, sort
 * choices and dashboard flags, with string inputs capped at 512 characters by validation
 * attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class FilterControlVisit
    {
        public int Page { get; set; }
        public bool IsRefreshPage { get; set; }

        [MaxLength(512)]
        public string? Search { get; set; }
        public int? StatusApproveID { get; set; }
        public int? StatusInOutID { get; set; }
        public bool? StatusBlacklisted { get; set; }
        [MaxLength(512)]
        public string? IconStatus { get; set; }

        public DateTime? ExpArrival { get; set; }
        public DateTime? ExpDeparture { get; set; }
        public DateTime? Arrival { get; set; }
        public DateTime? Departure { get; set; }
        [MaxLength(512)]
        public string? CardNumber { get; set; }
        public bool IsLatestSort { get; set; }
        [MaxLength(512)]
        public string? SortFieldName { get; set; }
        public bool DirectSorting { get; set; }
        public bool IsDashboardCheckOutStatus { get; set; }
        public bool IsVisitorsExpected { get; set; }

        #region Fields for inner Filters

        /// <summary>
        /// System.Text.Json skips this property in both directions, so its value has to be assigned
        /// in code rather than read from serialized input.
        /// </summary>
        [JsonIgnore]
        public string? CurrentUserPersonID { get; set; }
        #endregion
    }
}
