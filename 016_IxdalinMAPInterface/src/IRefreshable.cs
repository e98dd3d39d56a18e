/*
 * Exposes a read-only RefreshTime value for types that are refreshed.
 */
namespace Ixdalin.MAP.Interface
{
    public interface IRefreshable
    {
        int RefreshTime { get;}
    }
}
