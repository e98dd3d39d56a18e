using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.Hosting.Services.Authority
{
    /// <summary>
    /// Gives the URL of the identity server (the JWT authority).
    /// </summary>
    public interface IAuthorityUrlProvider
    {
        Task<string> GetAsync(CancellationToken cancellationToken = default);
    }
}
