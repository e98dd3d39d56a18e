/*
 * Connection states a device can report, from success and initialization through timeouts,
 * credential errors and lost or failed connections.
 */
namespace Ixdalin.OnvifProxy
{
    public enum ConnectResult
    {
        Connected = 0,

        TimedOut = 1,

        IncompatibleDevice = 2,

        ConnectionUnavailable = 3,

        InvalidCredentials = 4,

        ConnectionFailure = 5,

        ConnectionTerminated = 6,

        Initialized = 7,

        ConnectionLost = 8,
    }
}
