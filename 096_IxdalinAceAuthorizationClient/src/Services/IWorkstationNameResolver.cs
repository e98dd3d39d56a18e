/*
 * Maps remote IP text to a workstation name, possibly through a cache.
 */
namespace Ixdalin.Ace.Authorization.Client.Services
{
    public interface IWorkstationNameResolver
    {
        string GetHostName(string ipAddress);
    }
}
