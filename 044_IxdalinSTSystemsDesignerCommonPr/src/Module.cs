using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Resources = Ixdalin.ST.SystemsDesigner.Common.Projects.UI.TextResources.Resources;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI
{
    /// <summary>
    /// Registers the project UI: the user-interaction service (file dialogs, confirmation and
    /// progress popups) and the start page's recent-projects list.
    /// </summary>
    public class Module : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<UserInteractionService>().As<IUserInteractionService>().SingleInstance();
            builder.RegisterType<RecentProjectsViewModel>().AsSelf().SingleInstance();
            builder.RegisterType<RecentProjectViewModel>().AsSelf();
            builder.RegisterXaml(this, "RecentProjectsView.xaml");
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));
            base.Load(builder);
        }
    }
}
