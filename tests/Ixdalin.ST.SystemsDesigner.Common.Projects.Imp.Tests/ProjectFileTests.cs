using System;
using System.IO;
using System.Linq;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp.Tests
{
    /// <summary>
    /// Project save and load as a package and the recent projects list, with the modules joined
    /// as the desktop app joins them.
    /// </summary>
    public sealed class ProjectFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ssd-projects-" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ASavedProjectLoadsBackThroughItsDomainHandler()
        {
            using (var container = Build())
            {
                var files = container.Resolve<IProjectFileHandler>();
                var path = Path.Combine(_folder, "Hotel.sdproj");
                var saved = new TextDomainHandler { Content = "two panels, forty detectors" };

                Assert.True(files.Save(path, saved));
                saved.Content = null;
                var loaded = (TextDomainHandler)files.Load(path);

                Assert.Equal("two panels, forty detectors", loaded.Content);
                Assert.False(files.IsFileOlderOrEqualThanVersion("0.9", out var version));
                Assert.Equal("1.0", version);
            }
        }

        [Fact]
        public void AProjectOfAnotherApplicationIsNotLoaded()
        {
            using (var container = Build())
            {
                var files = container.Resolve<IProjectFileHandler>();
                var path = Path.Combine(_folder, "Other.sdproj");
                files.Save(path, new TextDomainHandler { Content = "x", HandlerName = "OtherTool" });

                Assert.Null(files.Load(path));
                Assert.Contains("Other.sdproj", container.Resolve<Foundation.IErrorProvider>().ErrorsCollection.Single().Message);
            }
        }

        [Fact]
        public void ABrokenFileIsReportedNotThrown()
        {
            using (var container = Build())
            {
                var path = Path.Combine(_folder, "Broken.sdproj");
                File.WriteAllText(path, "not a package");

                Assert.Null(container.Resolve<IProjectFileHandler>().Load(path));
            }
        }

        [Fact]
        public void RecentProjectsSurviveARestartWhileTheirFilesExist()
        {
            var kept = Path.Combine(_folder, "Kept.sdproj");
            var deleted = Path.Combine(_folder, "Deleted.sdproj");
            File.WriteAllText(kept, string.Empty);
            File.WriteAllText(deleted, string.Empty);

            using (var container = Build())
            {
                var registry = container.Resolve<IProjectRegistryService>();
                registry.Projects.ToList().ForEach(registry.RemoveProject);
                registry.AddProject(new ProjectDescriptor("Kept", kept, null, null));
                registry.AddProject(new ProjectDescriptor("Deleted", deleted, null, null));
            }

            File.Delete(deleted);

            using (var container = Build())
            {
                var registry = container.Resolve<IProjectRegistryService>();
                Assert.Equal(new[] { kept }, registry.Projects.Select(p => p.Path).ToArray());
                registry.Projects.ToList().ForEach(registry.RemoveProject);
            }
        }

        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new Projects.Imp.Module());
            builder.RegisterType<TextDomainHandler>().As<IDomainProjectHandler>();
            return builder.Build();
        }

        /// <summary>
        /// Test double of a domain project handler (the Fire projects module hands the real one
        /// in): keeps its model as one text part of the package.
        /// </summary>
        private sealed class TextDomainHandler : IDomainProjectHandler
        {
            public string Content { get; set; }

            public string HandlerName { get; set; } = "TextDomain";

            public ProjectFileHeader Header => new ProjectFileHeader { Handler = HandlerName };

            public object ModelRepresentation => null;

            public object ModelOutputRepresentation => null;

            public bool HasErrors => false;

            public bool IsDirty { get; set; }

            public bool CanHandle(ProjectFileHeader header) => header.Handler == "TextDomain";

            public void CreateEmpty(Project project)
            {
            }

            public void CreateNew(Project project)
            {
            }

            public void SaveContent(Func<string, Stream> streamAccessor)
            {
                using (var writer = new StreamWriter(streamAccessor("content.txt")))
                {
                    writer.Write(Content);
                }
            }

            public void LoadContent(Func<string, Stream> streamAccessor)
            {
                using (var reader = new StreamReader(streamAccessor("content.txt")))
                {
                    Content = reader.ReadToEnd();
                }
            }

            public void InitLoaded(Project project)
            {
            }
        }
    }
}
