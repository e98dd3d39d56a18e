namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

/// <summary>
/// Application LegalDocuments types
/// </summary>
public enum LegalDocumentTypeEnum {
    /// <summary>
    /// Kinds of legal documents; used as the key to get and set them.
    /// </summary>
    NonDisclosureAgreement,
    TermsOfUse,
    OtherDocument
}
