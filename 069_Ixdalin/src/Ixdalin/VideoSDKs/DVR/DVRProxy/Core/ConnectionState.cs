/*
 * Proxy connection states with fixed values 0 to 4; the Guid and TypeIdentifier bind this enum to
 * its COM type, so values cannot be renumbered.
 */
namespace Ixdalin.VideoSDKs.DVR.DVRProxy.Core
{
    using System.Runtime.InteropServices;

    [Guid("E293007E-D815-450E-B3A8-50ABC5140329"), TypeIdentifier("980c5e70-ff7b-4f0b-a22f-4349c87fbe7d", "Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ConnectionState")]
    public enum ConnectionState
    {
        ConnectionState_Disconnected = 0,
        ConnectionState_Connecting = 1,
        ConnectionState_Connected = 2,
        ConnectionState_LogonFailed = 3,
        ConnectionState_IncompatibleDevice = 4
    }
}
