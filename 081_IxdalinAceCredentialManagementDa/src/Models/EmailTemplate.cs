/*
 * Data class for an email template with a subject and carbon-copy fields. It may be linked to a
 * File record.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    public class EmailTemplate
    {
        public Guid     EmailTemplateID   { get; set; }

        /// <summary>
        /// Nullable, so a template can exist without a file. The File property below is the
        /// navigation that matches this key.
        /// </summary>
        public Guid?    FileID            { get; set; }

        public File     File              { get; set; }

        public int      EmailTemplateTypeID { get; set; }

        public string   Subject           { get; set; }

        public string   CarbonCopy        { get; set; }
        
        public string   BindCarbonCopy    { get; set; }
    }
}
