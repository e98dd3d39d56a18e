/*
 * Holds one shared string constant, SendMobileAccess, for other code to reference.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Common;

public static class Constants
{
    public const string SendMobileAccessName = "SendMobileAccess";
}
