/*
 * Supplies an OemInfo object on request.
 */
namespace Ixdalin.Utilities
{
    public interface IOemInfoProvider
    {
        OemInfo GetOemInfo();
    }
}
