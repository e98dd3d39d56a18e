using System;
using System.Collections.Generic;
using Autofac;
using Ixdalin.MessageBroker.Integration.Configuration;
using Ixdalin.MessageBroker.Integration.Helper;
using Ixdalin.MessageBroker.Integration.Infrasturcture.AutoFac;
using Ixdalin.MessageBroker.Integration.Options;
using Ixdalin.MessageBroker.Integration.Services;
using MassTransit;
using MassTransit.RabbitMqTransport;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace Ixdalin.MessageBroker.Integration
{
    /// <summary>
    ///     This class provides an extension method to add event bus to Autofac container builder.
    /// </summary>
    public static class ContainerBuilderExtensions
    {
        /// <summary>
        ///     Adds the message broker to the container using the specified use default message broker configuration.
        /// </summary>
        /// <param name="builder">The builder to which the message broker should be added.</param>
        /// <exception cref="ArgumentNullException">builder</exception>
        public static ContainerBuilder AddMessageBroker(this ContainerBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.RegisterModule(new MassTransitModule());

            return builder;
        }

        /// <summary>
        ///     Uses the message broker.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="customConfiguration">The custom message broker configuration.</param>
        /// <param name="customConstraints">The custom message broker constraints.</param>
        /// <param name="configurator">A custom RabbitMQ configurator delegate.</param>
        /// <returns></returns>
        public static IServiceCollection UseMessageBroker(this IServiceCollection services,
            IMessageBrokerConfiguration customConfiguration = null, IMessageBrokerConstraints customConstraints = null,
            Action<IRabbitMqBusFactoryConfigurator> configurator = null)
        {
            // The default configuration always comes first and any custom one is appended, so the
            // custom provider's container and endpoint setup runs after the defaults.
            var configurations = new List<IMessageBrokerConfiguration>
            {
                new DefaultMessageBrokerConfiguration()
            };

            if (customConfiguration != null)
            {
                configurations.Add(customConfiguration);
            }

            if (customConstraints == null)
            {
                customConstraints = new DefaultMessageBrokerConstraints();
            }

            // Both registrations stay in the collection. A single resolve of
            // IMessageBrokerConfiguration gets the last one added, which is the custom instance
            // when one is given.
            services.AddTransient(typeof(IMessageBrokerConfiguration), typeof(DefaultMessageBrokerConfiguration));

            if (customConfiguration != null)
            {
                services.AddSingleton(typeof(IMessageBrokerConfiguration), customConfiguration);
            }

            // These settings are read once, when the bus host is configured.
            services.AddOptions<MessageBrokerSettings>()
                .PostConfigure<IComponentContext>((config, context) =>
                {
                    // When the Autofac container holds a MessageBrokerSettings instance, it
                    // overrides whatever was bound to the options. All five fields are replaced,
                    // including with null values.
                    var fallbackConfig = context.ResolveOptional<MessageBrokerSettings>();

                    if (fallbackConfig != null)
                    {
                        config.Address = fallbackConfig.Address;
                        config.UseSsl = fallbackConfig.UseSsl;
                        config.Username = fallbackConfig.Username;
                        config.Password = fallbackConfig.Password;
                        config.Certificate = fallbackConfig.Certificate;
                    }
                })
                .Validate(config => config.IsValid());

            // Host startup waits until the bus has started rather than continuing while it
            // connects.
            services.Configure<MassTransitHostOptions>(options => { options.WaitUntilStarted = true; });

            services.AddMassTransit(configure =>
            {
                foreach (var configurationProvider in configurations)
                {
                    configurationProvider.ConfigureContainer(configure);
                }

                // Order matters here. Host and limits come first, then endpoints, then the
                // serializer. The caller's delegate runs last, so it can override anything set
                // before it.
                configure.UsingRabbitMq((busRegistrationContext, busfactoryConfigurator) =>
                {
                    ConfigureBusHost(busRegistrationContext, busfactoryConfigurator);
                    ConfigureBus(busfactoryConfigurator, customConstraints);

                    foreach (var configurationProvider in configurations)
                    {
                        configurationProvider.ConfigureEndpoints(busRegistrationContext, busfactoryConfigurator);
                    }

                    // All endpoints on this bus use Newtonsoft JSON unless the custom delegate
                    // replaces it.
                    busfactoryConfigurator.UseNewtonsoftJsonSerializer();

                    configurator?.Invoke(busfactoryConfigurator);
                });
            });

            // This hosted service is registered after AddMassTransit, so it is added after
            // anything AddMassTransit registers itself.
            services.AddHostedService<StartConsumersWhenApplicationStarted>();

            return services;
        }

        /// <summary>
        ///     Uses the message broker.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="customConfiguration">The custom message broker configuration.</param>
        /// <param name="customConstraints">The custom message broker constraints.</param>
        /// <param name="configurator" >A custom RabbitMQ configurator delegate.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">builder</exception>
        public static IHostBuilder UseMessageBroker(this IHostBuilder builder,
            IMessageBrokerConfiguration customConfiguration = null, IMessageBrokerConstraints customConstraints = null,
            Action<IRabbitMqBusFactoryConfigurator> configurator = null)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // This only takes effect when the host uses an Autofac service provider factory.
            // Without it, the observers and certificate helper from the module are never
            // registered.
            builder.ConfigureContainer<ContainerBuilder>((hostBuilderContext, container) => { container.AddMessageBroker(); });

            builder.ConfigureServices((hostBuilderContext, services) =>
            {
                services.UseMessageBroker(customConfiguration, customConstraints, configurator);
            });

            return builder;
        }

        /// <summary>
        ///     Configures the bus host.
        /// </summary>
        /// <param name="context">Context of Bus registration</param>
        /// <param name="busConfigure">Configurator of RabbitMQ bus</param>
        /// <exception cref="System.InvalidOperationException">
        ///     Missing login for RabbitMQ
        ///     or
        ///     Failed to configure RabbitMQ for SSL, no certificate can be resolved
        ///     or
        ///     Certificate is null
        /// </exception>
        private static void ConfigureBusHost(IRegistrationContext context, IRabbitMqBusFactoryConfigurator busConfigure)
        {
            // Throws if the settings fail IsValid.
            var settings = context.GetRequiredService<IOptions<MessageBrokerSettings>>().Value;
            var webHostEnvironment = context.GetService<IHostEnvironment>();

            // In Development the login path is always taken, even when UseSsl is true.
            if (webHostEnvironment?.IsDevelopment() == true || !settings.UseSsl)
            {
                // Both username and password must be non-empty. An empty string counts as missing.
                if (string.IsNullOrEmpty(settings.Username) || string.IsNullOrEmpty(settings.Password))
                {
                    throw new InvalidOperationException("Missing login for RabbitMQ");
                }

                // settings.Address must be an absolute URI, or the Uri constructor throws.
                busConfigure.Host(new Uri(settings.Address), hostConfigure =>
                {
                    hostConfigure.Username(settings.Username);
                    hostConfigure.Password(settings.Password);
                });
            }
            else
            {
                if (settings.Certificate == null)
                {
                    throw new InvalidOperationException(
                        "Failed to configure RabbitMQ for SSL, no certificate can be resolved");
                }

                var certificateHelper = context.GetRequiredService<ICertificateHelper>();
                // Execution reaches this branch only when IsDevelopment is not true, so the flag
                // passed here is always false.
                var sslCertificate = certificateHelper.LoadCertificate(settings.Certificate, webHostEnvironment?.IsDevelopment() ?? false);

                if (sslCertificate == null)
                {
                    throw new InvalidOperationException("Certificate is null");
                }

                busConfigure.Host(new Uri(settings.Address), hostConfigure =>
                {
                    hostConfigure.UseSsl(configureSsl =>
                    {
                        // Only TLS 1.2 is offered to the broker.
                        configureSsl.Protocol = System.Security.Authentication.SslProtocols.Tls12;
                        configureSsl.Certificate = sslCertificate;
                        // The client certificate is the login identity, so no username or password
                        // is sent on this path.
                        configureSsl.UseCertificateAsAuthenticationIdentity = true;
                    });
                });
            }
        }

        /// <summary>
        ///     Configures the bus.
        /// </summary>
        /// <param name="busConfig">Configurator of RabbitMQ bus</param>
        /// <param name="constraints">Constraints of the message broker</param>
        private static void ConfigureBus(IRabbitMqBusFactoryConfigurator busConfig,
            IMessageBrokerConstraints constraints)
        {
            // This caps how many unacknowledged messages the broker pushes to each receive
            // endpoint.
            busConfig.PrefetchCount = constraints.PrefetchCount;
            busConfig.UseConcurrencyLimit(constraints.ConcurrencyLimit);
            // A message gets at most two attempts: the first plus one immediate retry.
            busConfig.UseMessageRetry(r =>
            {
                r.Immediate(1); //Retry 1 time without delay
                r.Ignore<ArgumentException>();
                    //If exceptions of ArgumentException thrown, skip retry and push message to error queue
                r.Ignore<ArgumentNullException>(); //If exceptions of ArgumentNullException thrown, skip retry and push message to error queue
                r.Ignore<ArgumentOutOfRangeException>(); //If exceptions of ArgumentOutOfRangeException thrown, skip retry and push message to error queue
            });
        }
    }
}
