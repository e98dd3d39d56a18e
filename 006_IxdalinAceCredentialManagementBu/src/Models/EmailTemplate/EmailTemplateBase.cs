/*
 * Root of the email template model chain: an optional body file ID and a template type ID.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.EmailTemplate
{
    public class EmailTemplateBase
    {
        public Guid? BodyFileID { get; set; }

        public int EmailTemplateTypeID { get; set; }
    }
}
