/*
 * Filter holding a visitor ID and a numeric sort type.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class FilterControlPrevious
    {
        public int SortTypeID { get; set; }

        /// <summary>
        /// Derived from SortTypeID on each read and skipped by System.Text.Json, so only the number
        /// is serialized; a number outside the enum casts without error.
        /// </summary>
        [JsonIgnore]
        public SortTypeEnum SortType => (SortTypeEnum)SortTypeID;
        public Guid VisitorID { get; set; }
    }
}
