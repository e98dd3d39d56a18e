/*
 * Abstraction over reverse host lookup, implemented by DnsResolver.
 */
namespace Ixdalin.Ace.Authorization.Client.Services
{
    public interface IDnsResolver
    {
        System.Net.IPHostEntry GetHostEntry(string ipAddress);
    }
}
