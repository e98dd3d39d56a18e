using System.Net;
using System.Security.Claims;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;
using Ixdalin.Ace.Authorization.Client.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixdalin.Ace.Authorization.Client.Tests;

public sealed class ClaimsTransformationTests : IClassFixture<AuthorizationServiceFixture>
{
    private readonly AuthorizationServiceFixture _fixture;

    public ClaimsTransformationTests(AuthorizationServiceFixture fixture)
    {
        _fixture = fixture;
    }

    private Task<ClaimsPrincipal> TransformAsync(ClaimsPrincipal principal)
    {
        using var scope = _fixture.Host.Services.CreateScope();
        return scope.ServiceProvider.GetRequiredService<IClaimsTransformation>().TransformAsync(principal);
    }

    private static ClaimsPrincipal Authenticated(params Claim[] claims) =>
        new(new ClaimsIdentity(claims.Append(new Claim("sub", "alice")), "Bearer"));

    [Fact]
    public async Task Authenticated_request_gets_claims_and_divisions_from_the_authorization_service()
    {
        _fixture.Request("Bearer token-1");

        var principal = await TransformAsync(Authenticated());

        Assert.Equal("user-token-1", principal.FindFirst(GeneralClaimTypes.UserName)?.Value);
        Assert.Equal(Dns.GetHostEntry("127.0.0.1").HostName.Split('.')[0], principal.FindFirst(GeneralClaimTypes.PersonId)?.Value);
        Assert.Equal("3,'abc'", principal.FindFirst(GeneralClaimTypes.GrantedDivision)?.Value);
    }

    [Fact]
    public async Task Error_answer_of_the_authorization_service_fails_the_request()
    {
        _fixture.Request("Bearer rejected");

        var exception = await Assert.ThrowsAsync<InvalidOperationException>(() => TransformAsync(Authenticated()));

        Assert.Equal("Token not known", exception.Message);
    }

    [Fact]
    public async Task Principal_that_already_has_product_claims_is_not_asked_for_again()
    {
        _fixture.Request("Bearer token-2");
        var before = AuthorizationServiceConsumer.Requests;

        var principal = await TransformAsync(Authenticated(new Claim(GeneralClaimTypes.UserId, "7")));

        Assert.Equal(before, AuthorizationServiceConsumer.Requests);
        Assert.Null(principal.FindFirst(GeneralClaimTypes.UserName));
    }

    [Fact]
    public void User_context_carries_user_workstation_claims_and_divisions_of_the_request()
    {
        var context = _fixture.Request("Bearer token-3");
        context.User = Authenticated(new Claim(GeneralClaimTypes.GrantedDivision, "3,'abc'"));

        using var scope = _fixture.Host.Services.CreateScope();
        var userContext = scope.ServiceProvider.GetRequiredService<IUserContextProvider>().GetUserContext();

        Assert.Equal("alice", userContext.UserName);
        Assert.False(string.IsNullOrEmpty(userContext.WorkstationName));
        Assert.Contains(userContext.Claims, c => c.Type == "sub" && c.Value == "alice");
        Assert.Equal("'abc'", userContext.GrantedDivisions["3"]);
    }
}
