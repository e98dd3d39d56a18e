/*
 * Autofac module that maps the three service interfaces to their implementations, each shared as a
 * single instance within the container that loads it.
 */
using Autofac;

namespace Ixdalin.ST.SystemsDesigner.API
{
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            builder.RegisterType<ProjectService>().As<IProjectService>().SingleInstance();
            builder.RegisterType<ProductService>().As<IProductService>().SingleInstance();
        }
    }
}
