using System.Text.Json;
using Asp.Versioning;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Ixdalin.Ace.Hosting.Authentication.Extensions;
using Ixdalin.Ace.Hosting.Authentication.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Ixdalin.Ace.Hosting.Authentication.Tests;

[ApiController, ApiVersion("1.0"), Route("api/Things")]
public sealed class ThingsController : ControllerBase
{
    [HttpGet("GetList")]
    public string[] GetList() => new[] { "a" };

    [AllowAnonymous, HttpGet("Version")]
    public string Version() => "1";
}

[ApiController, ApiVersion("2.0"), Route("api/Things")]
public sealed class ThingsV2Controller : ControllerBase
{
    [HttpGet("GetList")]
    public string[] GetList() => new[] { "b" };
}

public sealed class SwaggerTests
{
    /// <summary>
    /// An ACE web service as it joins the library: Autofac with HostingModule, ConfigureCustomSwagger, UseCustomSwagger.
    /// </summary>
    private static async Task<WebApplication> StartServiceAsync(string authority, Action<CustomSwaggerOptions> configure = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = Environments.Production });
        builder.WebHost.UseTestServer();
        builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
        builder.Host.ConfigureContainer<ContainerBuilder>(container => container.RegisterModule<HostingModule>());
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?> { ["IdentityServer:Authority"] = authority });
        builder.Services.AddControllers().AddApplicationPart(typeof(ThingsController).Assembly);
        builder.ConfigureCustomSwagger(options =>
        {
            options.ScopeName = "thingsapi";
            options.ScopeDescription = "Things API";
            options.Name = "Things";
            options.Description = "things service";
            options.ClientName = "Operator";
            options.UseLowerCamelCasePaths = true;
            options.RequiredAuthenticationFlows = AuthenticationFlow.AuthorizationCodeFlow | AuthenticationFlow.ClientCredentialFlow;
            configure?.Invoke(options);
        });

        var app = builder.Build();
        app.UseCustomSwagger();
        app.MapControllers();
        await app.StartAsync();
        return app;
    }

    [Fact]
    public async Task Versioned_swagger_document_offers_the_identity_server_login()
    {
        await using var app = await StartServiceAsync("https://127.0.0.1:5443/");
        var client = app.GetTestClient();

        using var document = JsonDocument.Parse(await client.GetStringAsync("/swagger/v1/swagger.json"));
        var root = document.RootElement;
        var flows = root.GetProperty("components").GetProperty("securitySchemes").GetProperty("oauth2").GetProperty("flows");
        var secured = root.GetProperty("paths").GetProperty("/api/things/getList").GetProperty("get");
        var anonymous = root.GetProperty("paths").GetProperty("/api/things/version").GetProperty("get");

        Assert.Equal("https://127.0.0.1:5443/connect/authorize", flows.GetProperty("authorizationCode").GetProperty("authorizationUrl").GetString());
        Assert.Equal("https://127.0.0.1:5443/connect/token", flows.GetProperty("clientCredentials").GetProperty("tokenUrl").GetString());
        Assert.Equal("thingsapi", secured.GetProperty("security")[0].GetProperty("oauth2")[0].GetString());
        Assert.True(secured.GetProperty("responses").TryGetProperty("401", out _));
        Assert.True(secured.GetProperty("responses").TryGetProperty("403", out _));
        Assert.Contains(secured.GetProperty("parameters").EnumerateArray(), p => p.GetProperty("name").GetString() == "Accept-Language");
        Assert.False(anonymous.TryGetProperty("security", out _));
        Assert.False(anonymous.GetProperty("responses").TryGetProperty("401", out _));

        using var second = JsonDocument.Parse(await client.GetStringAsync("/swagger/v2/swagger.json"));
        Assert.Equal("Things (v2)", second.RootElement.GetProperty("info").GetProperty("title").GetString());

        var ui = await client.GetStringAsync("/swagger/index.js");
        Assert.Contains("/swagger/v1/swagger.json", ui);
        Assert.Contains("/swagger/v2/swagger.json", ui);
        Assert.Contains("thingsapiSwaggerClient", ui);
    }

    [Fact]
    public async Task Swagger_document_cannot_be_built_without_an_authority()
    {
        await using var app = await StartServiceAsync(null);

        var exception = await Record.ExceptionAsync(() => app.GetTestClient().GetStringAsync("/swagger/v1/swagger.json"));

        while (exception?.InnerException != null)
        {
            exception = exception.InnerException;
        }

        Assert.Equal("The identity server authority is not configured.", exception?.Message);
    }

    [Fact]
    public void Swagger_options_without_client_name_are_refused()
    {
        var builder = WebApplication.CreateBuilder();

        Assert.Throws<ArgumentNullException>(() => builder.ConfigureCustomSwagger(options =>
        {
            options.ScopeName = "thingsapi";
            options.Name = "Things";
        }));
    }
}
