/*
 * Upload modes numbered 1 to 3, so a default zero matches none.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    public enum DocumentUploadMode
    {
        Standard = 1,
        Checkboxes,
        Signature
    }
}
