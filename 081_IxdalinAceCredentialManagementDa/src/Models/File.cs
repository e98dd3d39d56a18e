/*
 * Data class for a stored file: its raw bytes, original name, size, content type, comment and
 * optional creation and expiry dates.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    public class File
    {
        public Guid FileID { get; set; }

        public DateTimeOffset? CreationDate { get; set; }

        public byte[] FileValue { get; set; }

        public string OriginalName { get; set; }

        public int Size { get; set; }

        public string ContentType { get; set; }

        public string Comment { get; set; }

        public DateTimeOffset? ExpirationDate { get; set; }

        /// <summary>
        /// Nullable, so a file need not belong to a legal document. The LegalDocument property is
        /// the navigation that matches this key.
        /// </summary>
        public Guid? LegalDocumentID { get; set; }
        public LegalDocument LegalDocument { get; set; }
    }
}
