namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

/// <summary>
/// Mode to save visitor acknowledgement about provided documents with visit entry.
/// </summary>
/// <seealso cref="Ixdalin.Ace.VisitorManagement.BusinessLibrary" />
public enum DocumentUploadMode {
    /// <summary>
    /// How visitor acknowledgement of documents is captured with a visit; numbering starts at 1.
    /// </summary>
    Standard = 1,

    Checkboxes = 2,

    Signature = 3
}
