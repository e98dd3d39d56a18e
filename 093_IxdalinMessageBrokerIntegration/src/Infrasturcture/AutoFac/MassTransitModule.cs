using System;
using Autofac;
using Ixdalin.MessageBroker.Integration.Helper;
using Ixdalin.MessageBroker.Integration.Observers;
using MassTransit;

namespace Ixdalin.MessageBroker.Integration.Infrasturcture.AutoFac
{
    /// <summary>
    /// Class MassTransitModule.
    /// </summary>
    /// <seealso cref="Module" />
    internal class MassTransitModule : Module
    {
        /// <summary>Override to add registrations to the container.</summary>
        /// <remarks>
        ///     Note that the ContainerBuilder parameter is unique to this module.
        /// </remarks>
        /// <param name="builder">The builder through which components can be registered.</param>
        protected override void Load(ContainerBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // One shared instance serves both interfaces, so the readiness seen by PublishObserver
            // is the bus's real state.
            builder.RegisterType<BusObserver>().As<IBusObserver>().As<IMessageBrokerStateProvider>().SingleInstance();
            // These four have no lifetime set, so Autofac gives a new instance per resolve.
            builder.RegisterType<ConsumeObserver>().As<IConsumeObserver>();
            builder.RegisterType<PublishObserver>().As<IPublishObserver>();
            builder.RegisterType<SendObserver>().As<ISendObserver>();
            builder.RegisterType<CertificateHelper>().As<ICertificateHelper>();
        }
    }
}
