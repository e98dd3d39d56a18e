using Autofac;
using Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

namespace Ixdalin.VALVOZA.MAP5000.Client.Infrastructure.Autofac;

/// <summary>
/// Registers the panel client manager. The host provides IMemoryCache, IOptionsSnapshot&lt;PanelOptions&gt;,
/// ILogger&lt;T&gt; and ILock.
/// </summary>
public sealed class Map5000ClientModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<Map5000ClientManager>().As<IMap5000ClientManager>().InstancePerLifetimeScope();
    }
}
