#nullable disable
using System;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    /// <summary>
    /// Holds the PDF bytes inline in FileValue, separately from the File entity, which can also
    /// reference a legal document.
    /// </summary>
    public class LegalDocument
    {
        /// <summary> Unique key </summary>
        public Guid LegalDocumentID { get; set; }
        
        /// <summary> Indicates whether the document is active or not </summary>
        public bool IsActiveVersion { get; set; }

        /// <summary> Version number of the document </summary>
        public string VersionNumber { get; set; }

        /// <summary> Last update date </summary>
        public DateTimeOffset CreationDate { get; set; }

        /// <summary> PDF with document </summary>
        public byte[] FileValue { get; set; }

        /// <summary> Name of the document </summary>
        public string Name { get; set; }

        /// <summary> Store for all the document types, if multiple types are needed for the same document file </summary>
        public int LegalDocumentTypeID { get; set; }
    }
}
