/*
 * Exposes a display name as a string.
 */
namespace Ixdalin.Utilities
{
    public interface IDisplayName
    {
        string DisplayName { get; }
    }
}
