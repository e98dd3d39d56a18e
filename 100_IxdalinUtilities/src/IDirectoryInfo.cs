/*
 * A directory that reports whether it exists and can create itself.
 */
namespace Ixdalin.Utilities
{
    public interface IDirectoryInfo
    {
        bool Exists { get; }

        void Create();
    }
}
