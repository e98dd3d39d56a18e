using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling;
using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Registers the common UI services: the error list (view model and its viewer provider) and
    /// the popups (content popups, progress reporters).
    /// </summary>
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ErrorsViewModel>().AsSelf().SingleInstance();
            builder.RegisterType<ErrorsViewProvider>().As<IModelErrorsViewerProvider>().SingleInstance();
            builder.RegisterType<PopupModelProvider>().As<IPopupModelProvider>().SingleInstance();
            builder.RegisterType<ProgressReporterFactory>().As<IProgressReporterFactory>().SingleInstance();
            builder.RegisterXaml(this, "Popups.xaml");
            builder.RegisterXaml(this, "ErrorHandling/ErrorsView.xaml");
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));
            base.Load(builder);
        }
    }
}
