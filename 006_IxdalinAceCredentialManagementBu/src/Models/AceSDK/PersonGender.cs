/*
 * Enumerates gender with explicit values. Zero, the default, means Unknown.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public enum PersonGender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
