using System.Net;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Ixdalin.Ace.Authorization.Client.ClaimTypes;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.RequestResponse;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Authorization;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Options;
using MassTransit;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Ixdalin.Ace.Authorization.Client.Tests;

/// <summary>
/// The test's own authorization service on the bus: token "rejected" gets an error answer, any other token
/// gets a user name claim (from the token), a person id claim (the workstation asked for) and division 3 'abc'.
/// </summary>
public sealed class AuthorizationServiceConsumer : IConsumer<IUserAuthorizationRequest>
{
    public static int Requests;

    public Task Consume(ConsumeContext<IUserAuthorizationRequest> context)
    {
        Interlocked.Increment(ref Requests);
        var request = context.Message;

        if (request.AccessToken == "rejected")
        {
            return context.RespondAsync<IErrorResponse>(new ErrorResponse { ErrorCode = 401, ErrorMessage = "Token not known" });
        }

        return context.RespondAsync<IUserAuthorizationResponse>(new AuthorizationResponse
        {
            UserContext = new UserContext
            {
                UserName = "user-" + request.AccessToken,
                Claims = new List<Claim>
                {
                    new() { Type = GeneralClaimTypes.UserName, Value = "user-" + request.AccessToken },
                    new() { Type = GeneralClaimTypes.PersonId, Value = request.WorkstationName },
                },
                GrantedDivisions = new Dictionary<string, string> { ["3"] = "abc" },
            }
        });
    }

    private sealed class AuthorizationResponse : IUserAuthorizationResponse
    {
        public UserContext UserContext { get; set; }
    }

    private sealed class ErrorResponse : IErrorResponse
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}

public sealed class AuthorizationServiceConfiguration : IMessageBrokerConfiguration
{
    public void ConfigureContainer(IBusRegistrationConfigurator config) => config.AddConsumer<AuthorizationServiceConsumer>();

    public void ConfigureEndpoints(IRegistrationContext context, IRabbitMqBusFactoryConfigurator config) =>
        config.ReceiveEndpoint("acehost-authorization-" + Guid.NewGuid().ToString("N"), e =>
        {
            e.AutoDelete = true;
            e.Durable = false;
            e.ConfigureConsumer<AuthorizationServiceConsumer>(context);
        });

    public void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config)
    {
    }
}

/// <summary>
/// A service host as VALVOZA joins the client: Autofac with AddAmsAuthorizations, the message broker on this
/// machine's RabbitMQ, an HTTP context of a request from 127.0.0.1.
/// </summary>
public sealed class AuthorizationServiceFixture : IAsyncLifetime
{
    public IHost Host { get; private set; }

    public async Task InitializeAsync()
    {
        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
            .UseServiceProviderFactory(new AutofacServiceProviderFactory())
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["MessageBrokerSettings:Address"] = "rabbitmq://127.0.0.1/",
                ["MessageBrokerSettings:Username"] = "guest",
                ["MessageBrokerSettings:Password"] = "guest",
            }))
            .ConfigureServices((context, services) =>
            {
                services.AddOptions<MessageBrokerSettings>().Bind(context.Configuration.GetSection("MessageBrokerSettings"));
                services.AddHttpContextAccessor();
                services.AddMemoryCache();
            })
            .ConfigureContainer<ContainerBuilder>(builder => builder.AddAmsAuthorizations())
            .UseMessageBroker(new AuthorizationServiceConfiguration())
            .Build();
        await Host.StartAsync();
    }

    public HttpContext Request(string authorization)
    {
        var context = new DefaultHttpContext();
        context.Request.Headers.Authorization = authorization;
        context.Connection.RemoteIpAddress = IPAddress.Loopback;
        Host.Services.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        return context;
    }

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
    }
}
