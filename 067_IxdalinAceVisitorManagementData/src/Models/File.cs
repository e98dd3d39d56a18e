/*
 * Stored file row with its bytes in FileValue, used as visitor photos, visit card badges, email
 * template attachments and visitor-linked files.
 */
namespace Ixdalin.Ace.VisitorManagement.Data.Models;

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
    public Guid? LegalDocumentID { get; set; }
    public LegalDocument LegalDocument { get; set; }

    /// <summary>
    /// Bound in OnModelCreating as the inverse of VisitorFile.File, keyed by FileID.
    /// </summary>
    public ICollection<VisitorFile> VisitorFiles { get; set; }
}
