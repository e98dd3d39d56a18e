/*
 * Pairs a person ID with the email address that mobile access is sent to.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class MobileAccessEmail
    {
        public Guid PersonID { get; set; }
        public string Email { get; set; }
    }
}
