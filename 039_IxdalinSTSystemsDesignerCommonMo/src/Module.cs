using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Resources = Ixdalin.ST.SystemsDesigner.Common.Model.UI.TextResources.Resources;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Registers the model UI of each project scope: the BOM view and its configurator (through
    /// BomViewProvider) and the BOM page among the project's configuration views.
    /// </summary>
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.AddType<BomViewProvider>().As<IBomViewProvider>();
            builder.AddType<BomRepresentation>().As<IProjectConfigurationView>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 50));
            builder.RegisterXaml(this, "BomView.xaml");
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));
            base.Load(builder);
        }
    }
}
