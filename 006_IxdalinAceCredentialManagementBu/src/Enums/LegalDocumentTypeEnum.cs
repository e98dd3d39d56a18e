namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Contains all Type for LegalDocument 
    /// </summary>
    public enum LegalDocumentTypeEnum
    {
        /// <summary>
        /// Non-disclosure agreement
        /// </summary>
        NonDisclosureAgreement,
        /// <summary>
        /// Terms of use
        /// </summary>
        TermsOfUse,
        /// <summary>
        /// Other Document
        /// </summary>
        OtherDocument,
        Policies,
    }
}
