/*
 * Answers a single yes-or-no question about the installation type.
 */
namespace Ixdalin.Utilities
{
    public interface IInstallationTypeInfoProvider
    {
        bool IsInstallationTypePowerViewer();
    }
}
