using Autofac;
using Ixdalin.Ace.Core.Authentication;
using Ixdalin.Ace.Hosting.Authentication;
using Ixdalin.Ace.Hosting.Configuration;
using Ixdalin.Ace.Hosting.Services.Authority;
using Microsoft.Extensions.Configuration;

namespace Ixdalin.Ace.Hosting.Authentication.Infrastructure
{
    /// <summary>
    /// Registers the ACE hosting services: settings of sections HttpServer and ApiOptions, the secret providers,
    /// the token exchanger, the ACE culture and the identity server's URL.
    /// </summary>
    public sealed class HostingModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => c.Resolve<IConfiguration>().GetSection("HttpServer").Get<HttpServerConfiguration>() ?? new HttpServerConfiguration())
                .SingleInstance();
            builder.Register(c => c.Resolve<IConfiguration>().GetSection(nameof(ApiOptions)).Get<ApiOptions>() ?? new ApiOptions())
                .SingleInstance();

            builder.RegisterType<ApiSecretProvider>().As<IApiSecretProvider>().SingleInstance();
            builder.RegisterType<ClientSecretProvider>().As<IClientSecretProvider>().SingleInstance();
            // One instance, so that exchanged tokens stay cached.
            builder.RegisterType<TokenExchanger>().As<ITokenExchanger>().SingleInstance();
            builder.RegisterType<AceCultureProvider>().As<ICultureProvider>().SingleInstance();
            builder.RegisterType<AuthorityUrlProvider>().As<IAuthorityUrlProvider>().SingleInstance();
        }
    }
}
