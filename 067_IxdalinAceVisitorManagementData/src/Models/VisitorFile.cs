/*
 * Links a visitor, a visit and a stored file; OnModelCreating binds Visitor and File to their
 * VisitorFiles collections.
 */
namespace Ixdalin.Ace.VisitorManagement.Data.Models;

public class VisitorFile
{
    public Guid VisitorFileID { get; set; }
    public Guid VisitorID { get; set; }
    public Visitor Visitor { get; set; }
    public Guid FileID { get; set; }
    public File File { get; set; }
    public Guid VisitID { get; set; }
    public Visit Visit { get; set; }
    public int VisitorFileTypeID { get; set; }
    /// <summary>
    /// Nullable, so a row may have no signature file.
    /// </summary>
    public Guid? SignatureID { get; set; }
    public File Signature { get; set; }
}
