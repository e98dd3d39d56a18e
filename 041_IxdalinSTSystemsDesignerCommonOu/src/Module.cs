/*
 * Registers the output UI pieces with Autofac: BOM property handling and export, the file-dialog
 * service, the drawing, drawing-view and data-projection exporters, and a registrator for the
 * module's text resources.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<BomEntryPropertiesHandler>().As<ItemPropertiesHandler<BomEntry>>().InstancePerLifetimeScope();
            builder.RegisterType<BomExporter>().As<IBomExporter>().InstancePerLifetimeScope();
            // One dialog service is shared by the whole container, while the BOM types get one
            // instance per lifetime scope.
            builder.RegisterType<OutputUserInteractionService>().As<IOutputUserInteractionService>().SingleInstance();

            // Two implementations share IDrawingExporter, so consumers may receive either or both.
            builder.AddType<DrawingToImageExporter>().As<IDrawingExporter>();
            builder.AddType<DrawingToPdfPrintableExporter>().As<IDrawingExporter>();
            builder.AddType<DrawingViewExporter>().As<IDrawingViewExporter>();
            builder.AddType<DataProjectionExporter>().As<IDataProjectionExporter>();
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));
            base.Load(builder);
        }
    }
}
