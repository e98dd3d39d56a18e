/*
 * Versioned legal document held as bytes; File rows may point to one through their nullable
 * LegalDocumentID.
 */
namespace Ixdalin.Ace.VisitorManagement.Data.Models;

public class LegalDocument
{
    public Guid LegalDocumentID { get; set; }
    public bool IsActiveVersion { get; set; }
    public string VersionNumber { get; set; }
    public DateTimeOffset CreationDate { get; set; }
    public byte[] FileValue { get; set; }
    public string Name { get; set; }
    public int LegalDocumentTypeID { get; set; }
}
