using System;
using System.IO;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI.Tests
{
    public class ProjectPageTests
    {
        [Fact]
        public void NewProjectIsShownOnTheProjectPage()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new Model.Imp.Module());
            builder.RegisterModule(new Projects.Imp.Module());
            builder.RegisterType<Common.UI.PopupModelProvider>().As<IPopupModelProvider>().SingleInstance();
            builder.RegisterType<Common.UI.ProgressReporterFactory>().As<Model.IProgressReporterFactory>().SingleInstance();
            builder.RegisterType(typeof(Projects.UI.Module).Assembly.GetType("Ixdalin.ST.SystemsDesigner.Common.Projects.UI.UserInteractionService", true))
                .As<IUserInteractionService>().SingleInstance();
            builder.RegisterType<ProjectContainerViewModel>();
            using (var container = builder.Build())
            {
                var page = container.Resolve<ProjectContainerViewModel>();
                object currentPage = null;
                // as ApplicationViewModel registers its pages
                container.Resolve<INavigationService>().Register(page, () => currentPage = page);

                var project = new EmptyProject();
                container.Resolve<IProjectService>().CreateNew(project);

                Assert.Same(page, currentPage);
                Assert.Same(project, page.CurrentProject.DomainProjectHandler);

                // opening the opened project again (from another page) brings its page back
                currentPage = null;
                container.Resolve<IProjectService>().Open(page.CurrentProject.Descriptor);
                Assert.Same(page, currentPage);
            }
        }

        /// <summary>Test double of a domain project handler (the Fire projects module hands the real one in).</summary>
        private sealed class EmptyProject : IDomainProjectHandler
        {
            public ProjectFileHeader Header => new ProjectFileHeader { Handler = "Empty" };

            public object ModelRepresentation => null;

            public object ModelOutputRepresentation => null;

            public bool HasErrors => false;

            public bool IsDirty { get; set; }

            public bool CanHandle(ProjectFileHeader header) => false;

            public void CreateEmpty(Project project)
            {
            }

            public void CreateNew(Project project)
            {
            }

            public void SaveContent(Func<string, Stream> streamAccessor)
            {
            }

            public void LoadContent(Func<string, Stream> streamAccessor)
            {
            }

            public void InitLoaded(Project project)
            {
            }
        }
    }
}
