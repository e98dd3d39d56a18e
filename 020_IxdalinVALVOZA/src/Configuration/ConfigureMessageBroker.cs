/*
 * Binds MessageBrokerSettings from configuration and hands a MassTransit setup object to the
 * UseMessageBroker extension on the service collection. The nested MessageBrokerConfiguration
 * first registers seven consumers and several request clients on the bus registration. It then
 * attaches VersionConsumer to one receive endpoint through the RabbitMQ bus factory, and the six
 * request consumers together to a second endpoint through the runtime registrator. Consumers must
 * be registered in ConfigureContainer before the endpoint methods can attach them with the
 * registration context.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.MessageBroker.Integration;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Options;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Licenses;
using Ixdalin.MessageBroker.Contracts.RequestResponse.KeyValues;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Persons;
using Ixdalin.VALVOZA.Consumers;
using MassTransit;
using Microsoft.AspNetCore.Builder;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureMessageBroker
    {
        public static WebApplicationBuilder UseMessageBroker(this WebApplicationBuilder appBuilder)
        {
            // Binding is deferred, so a missing section leaves the settings at their default
            // values instead of failing here.
            appBuilder.Services
                .AddOptions<MessageBrokerSettings>()
                .Bind(appBuilder.Configuration.GetSection("MessageBrokerSettings"));
            
            // One instance carries all three configuration callbacks; it holds no state of its
            // own.
            var messageBrokerConfigurationRegistry = new MessageBrokerConfiguration();
            
            appBuilder.Services
                .UseMessageBroker(messageBrokerConfigurationRegistry);

            return appBuilder;
        }
        
        private sealed class MessageBrokerConfiguration : IMessageBrokerConfiguration
        {
            public void ConfigureContainer(IBusRegistrationConfigurator config)
            {
                // A 10-second timeout for key-value requests, against 5 seconds for licence
                // requests below; the other request clients pass no timeout and keep the library
                // default.
                config.AddRequestClient<IKeyValueRequest>(timeout: RequestTimeout.After(s: 10));
                // Each consumer added here is attached to exactly one endpoint below:
                // VersionConsumer in ConfigureEndpoints, the other six in
                // ConfigureRuntimeEndpoints.
                config.AddConsumer<VersionConsumer>();
                config.AddConsumer<AreaTypesRequestConsumer>();
                config.AddConsumer<CommandTypesRequestConsumer>();
                config.AddConsumer<DeviceTypesRequestConsumer>();
                config.AddConsumer<EventTypesRequestConsumer>();
                config.AddConsumer<ValvozaBackendOnlineRequestConsumer>();
                config.AddConsumer<ValvozaUserRequestsConsumer>();
                config.AddRequestClient<LicenseRequest>(timeout: RequestTimeout.After(s: 5));
                config.AddRequestClient<ICredentialHolderRequest>();
                config.AddRequestClient<IBulkCredentialHolderRequest>();
                config.AddRequestClient<AddPersonRequest>();
                config.AddRequestClient<UpdatePersonRequest>();
                config.AddRequestClient<DeletePersonRequest>();
            }

            public void ConfigureEndpoints(
                IRegistrationContext context,
                IRabbitMqBusFactoryConfigurator config)
            {
                // No queue name is given, so the endpoint name is chosen by the library.
                config.ReceiveEndpoint(ec =>
                {
                    ec.Consumer<VersionConsumer>(context);
                });
            }

            public void ConfigureRuntimeEndpoints(IRegistrationContext context, IEndpointBusRegistrationConfigurator config)
            {
                // All six request consumers share this single endpoint, again without a queue
                // name.
                config.ReceiveEndpoint(ec =>
                    {
                        ec.Consumer<AreaTypesRequestConsumer>(context);
                        ec.Consumer<CommandTypesRequestConsumer>(context);
                        ec.Consumer<DeviceTypesRequestConsumer>(context);
                        ec.Consumer<EventTypesRequestConsumer>(context);
                        ec.Consumer<ValvozaBackendOnlineRequestConsumer>(context);
                        ec.Consumer<ValvozaUserRequestsConsumer>(context);
                    });
            }
        }
    }
}
