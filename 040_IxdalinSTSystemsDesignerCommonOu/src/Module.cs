/*
 * Registers OutputReportBuilderFactory with Autofac as the one IOutputReportBuilderFactory that
 * the whole container shares.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    using Autofac;

    /// <summary>
    ///     Registration of OutputReportBuilderFactory
    /// </summary>
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance is enough here because the factory has no fields and builds a new
            // builder on every call.
            builder.RegisterType<OutputReportBuilderFactory>()
                .As<IOutputReportBuilderFactory>()
                .SingleInstance();
            base.Load(builder);
        }
    }
}
