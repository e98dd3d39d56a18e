/*
 * Flat record of one person's identity, contact and company fields, plus an optional authorization
 * window.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonAccessSenderShort
    {
        public string ACEPersonID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Either bound of the window may be null.
        /// </summary>
        public DateTime? AuthFrom { get; set; }
        public DateTime? AuthUntil { get; set; }
        
    }
}
