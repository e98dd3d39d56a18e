/*
 * Names the program ids that ProgIdLicenseKeyChecker.CheckProgId parses strings against.
 */
namespace Ixdalin.Utilities.LicenseKeyChecker.Enums
{
    public enum ProgIds
    {
        OPC,
        SMTP,
        VALVOZA = 114,
        UGMDDGateway = 5,
        MAPGateway = 4,
        Email = 3
    }
}
