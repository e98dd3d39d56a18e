/*
 * Four connection states. Unknown is the enum's default (zero) value.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    public enum ConnectionState
    {
        Unknown,
        Connecting,
        Online,
        Offline,
    }
}
