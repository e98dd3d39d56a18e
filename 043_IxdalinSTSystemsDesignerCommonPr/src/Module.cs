/*
 * Registers the project-management services with an Autofac container. The registry, project
 * service and file handler are single shared instances. The metadata service, Project, the name
 * and description handlers and the distribution service are created once per lifetime scope, so
 * each project scope gets its own set. The three named collections are the ones the project
 * service later fetches by the same name strings.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    public class Module : global::Autofac.Module
    {
        protected override void Load(global::Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<ProjectRegistryService>()
               .As<IProjectRegistryService>()
               .SingleInstance();

            builder.RegisterType<ProjectService>()
                   .As<IProjectService>()
                   .SingleInstance();

            builder.RegisterType<ProjectFileHandler>()
                   .As<IProjectFileHandler>()
                   .SingleInstance();

            builder.RegisterType<ProjectMetadataService>()
                   .As<IProjectMetadataService>()
                   .InstancePerLifetimeScope();

            // These names must match the strings passed to GetCollection, such as "OpenedProjects"
            // and "OpeningProjects" in ProjectService.
            builder.RegisterCollection<Project>("OpenedProjects");
            builder.RegisterCollection<Project>("OpeningProjects");
            builder.RegisterCollection<ProjectDescriptor>("Projects");

            builder.RegisterType<Project>().InstancePerLifetimeScope();

            builder.RegisterType<ProjectNameHandler>().AsSelf().InstancePerLifetimeScope();
            // ProjectName uses its handler both as implementation and as initializer, while
            // ProjectDescription below uses its handler only as implementation.
            builder.Register(s => s.SimpleProperty<string>("ProjectName").WithImplementations(s.Resolve<ProjectNameHandler>()).WithInitializer(s.Resolve<ProjectNameHandler>())).InstancePerLifetimeScope();
            builder.RegisterType<ProjectDescriptionHandler>().AsSelf().InstancePerLifetimeScope();
            builder.Register(s => s.SimpleProperty<string>("ProjectDescription").WithImplementations(s.Resolve<ProjectDescriptionHandler>())).InstancePerLifetimeScope();

            builder.RegisterInstance(new PropertyTemplateDefinition("ProjectName", "SelectorNameEditor", "LocationFullLine"));
            builder.RegisterInstance(new PropertyTemplateDefinition("ProjectDescription", "SelectorDescriptionEditor", "LocationFullLine"));

            builder.RegisterType<DistributionService>().As<IDistributionService>().InstancePerLifetimeScope();

            base.Load(builder);
        }
    }
}
