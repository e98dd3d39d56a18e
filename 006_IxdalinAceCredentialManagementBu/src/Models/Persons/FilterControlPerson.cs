/*
 * Carries the paging, search text, in/out status, card number and sort settings for filtering and
 * ordering a person list.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class FilterControlPerson
    {
        public int Page { get; set; }
        public bool IsRefreshPage { get; set; }
        /// <summary>
        /// These length limits apply only where data-annotation validation runs.
        /// </summary>
        [MaxLength(512)]
        public string Search { get; set; }
        public int? StatusInOutID { get; set; }
        [MaxLength(512)]
        public string CardNumber { get; set; }
        public bool IsLatestSort { get; set; }
        [MaxLength(512)]
        public string SortFieldName { get; set; }

        public bool DirectSorting { get; set; }
    }
}
