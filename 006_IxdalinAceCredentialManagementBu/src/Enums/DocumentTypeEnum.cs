/*
 * Numeric codes for identity document kinds; the values are not consecutive.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums
{
    public enum DocumentTypeEnum
    {
        Passport = 1,

        DriverLicenceNumber = 2,

        IdentityCard = 4,

        Other = 99,
    }
}
