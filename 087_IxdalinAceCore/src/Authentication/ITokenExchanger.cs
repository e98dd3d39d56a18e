using System.Threading.Tasks;

namespace Ixdalin.Ace.Core.Authentication
{
    /// <summary>
    /// Exchanges a reference token for an access token at the identity server.
    /// </summary>
    public interface ITokenExchanger
    {
        Task<TokenExchangeResult> ExchangeTokenAsync(string referenceToken, ReferenceTokenExchangeOptions options);
    }
}
