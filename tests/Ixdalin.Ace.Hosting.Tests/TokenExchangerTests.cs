using System.Net;
using System.Security;
using System.Text;
using Ixdalin.Ace.Core.Authentication;
using Ixdalin.Ace.Hosting.Authentication;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Ixdalin.Ace.Hosting.Tests;

public sealed class TokenExchangerTests
{
    private const string Authority = "http://127.0.0.1:5999";

    /// <summary>
    /// Answers as an identity server would: discovery document, empty key set, and the token endpoint,
    /// which exchanges reference token "ref-1" of client "valvoza" for an access token.
    /// </summary>
    private sealed class IdentityServerHandler : HttpMessageHandler
    {
        public int TokenRequests { get; private set; }

        public bool DiscoveryFails { get; init; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri!.AbsolutePath;
            if (path == "/.well-known/openid-configuration" && !DiscoveryFails)
            {
                return Json(HttpStatusCode.OK, $$"""{"issuer":"{{Authority}}","token_endpoint":"{{Authority}}/connect/token","jwks_uri":"{{Authority}}/.well-known/openid-configuration/jwks"}""");
            }

            if (path == "/.well-known/openid-configuration/jwks")
            {
                return Json(HttpStatusCode.OK, """{"keys":[]}""");
            }

            if (path == "/connect/token")
            {
                TokenRequests++;
                var form = await request.Content!.ReadAsStringAsync(cancellationToken);
                var client = Encoding.UTF8.GetString(Convert.FromBase64String(request.Headers.Authorization!.Parameter!));
                return client == "valvoza:secret" && form.Contains("token=ref-1") && form.Contains("grant_type=delegation")
                    ? Json(HttpStatusCode.OK, $$"""{"access_token":"access-{{TokenRequests}}","expires_in":3600,"token_type":"Bearer"}""")
                    : Json(HttpStatusCode.BadRequest, """{"error":"invalid_grant"}""");
            }

            return new HttpResponseMessage(HttpStatusCode.NotFound);
        }

        private static HttpResponseMessage Json(HttpStatusCode status, string json) =>
            new(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
    }

    private static ReferenceTokenExchangeOptions Options(HttpMessageHandler handler, string scope = "mumapi") => new()
    {
        AuthorityUrl = Authority,
        ClientId = "valvoza",
        ClientSecret = "secret",
        GrantType = "delegation",
        Scope = scope,
        HttpClient = new HttpClient(handler),
    };

    [Fact]
    public async Task Reference_token_is_exchanged_once_and_then_served_from_cache()
    {
        var handler = new IdentityServerHandler();
        var exchanger = new TokenExchanger(NullLogger<TokenExchanger>.Instance);

        var first = await exchanger.ExchangeTokenAsync("ref-1", Options(handler));
        var second = await exchanger.ExchangeTokenAsync("ref-1", Options(handler));
        var otherScope = await exchanger.ExchangeTokenAsync("ref-1", Options(handler, "otherapi"));

        Assert.Equal("access-1", first.AccessToken);
        Assert.InRange(first.AccessTokenExpiryTime, DateTimeOffset.UtcNow.AddMinutes(59), DateTimeOffset.UtcNow.AddMinutes(61));
        Assert.Same(first, second);
        Assert.Equal("access-2", otherScope.AccessToken);
        Assert.Equal(2, handler.TokenRequests);
    }

    [Fact]
    public async Task Refused_token_request_raises_a_security_exception()
    {
        var exchanger = new TokenExchanger(NullLogger<TokenExchanger>.Instance);

        var exception = await Assert.ThrowsAsync<SecurityException>(() => exchanger.ExchangeTokenAsync("unknown", Options(new IdentityServerHandler())));

        Assert.Equal("Credential was not accepted: BadRequest", exception.Message);
    }

    [Fact]
    public async Task Unreachable_discovery_document_raises_a_security_exception()
    {
        var exchanger = new TokenExchanger(NullLogger<TokenExchanger>.Instance);

        await Assert.ThrowsAsync<SecurityException>(() =>
            exchanger.ExchangeTokenAsync("ref-1", Options(new IdentityServerHandler { DiscoveryFails = true })));
    }
}
