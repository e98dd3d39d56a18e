/*
 * Exposes the object that an implementation wraps.
 */
namespace Ixdalin.Utilities
{
    public interface IWrapperObject
    {
        object WrappedObject { get; }
    }
}
