/*
 * Returns an IScannerService without the caller naming any implementation type.
 */
namespace Ixdalin.Ace.VisitorManagement.Scanner.Interfaces
{
    public interface IScannerServiceFactory
    {
        IScannerService GetService();
    }
}
