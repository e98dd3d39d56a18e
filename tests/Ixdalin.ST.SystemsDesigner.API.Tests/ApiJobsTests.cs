using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.API.Tests
{
    /// <summary>
    /// The headless API jobs, each run as README runs them: the example program under Mono, in a folder
    /// of its own with a home of its own (so no installed Systems Designer, user preference or registry
    /// key of this machine takes part). With no installation registered, the API reads Package.dat from
    /// the working folder.
    /// </summary>
    public sealed class ApiJobsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sdapi-" + Guid.NewGuid().ToString("N"));

        public ApiJobsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private string Run(params string[] args)
        {
            var example = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdalin.ST.SystemsDesigner.API.Example.exe");
            var start = new ProcessStartInfo("mono", "\"" + example + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = _folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["HOME"] = _folder;
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "example did not finish");
                Assert.True(process.ExitCode == 0, error.Result);
                return output.Replace("\r", "");
            }
        }

        [Fact]
        public void LanguageIsTheConfiguredOneElseEnglish()
        {
            Assert.Equal("en\n", Run("language"));
            Assert.Equal("de\n", Run("language", "-Language=de"));
        }

        [Fact]
        public void ProductsComeFromTheInstalledProductDataInTheAskedLanguage()
        {
            using (var container = BuildFoundation())
            {
                var storage = container.Resolve<IDataStorage>();
                var serializer = container.Resolve<IStreamSerializer>();
                storage.PackageFolder = _folder;
                storage.Reset();
                using (var stream = storage["Model.json"])
                {
                    serializer.Serialize(stream, ProductDataSet.Model(), false);
                }

                var drawing = new PimItem { Ctn = "DET-OPT", Property = "CadResourceUrl", Aspects = new[] { "en" }, Value = "PublicResources/cad/DET-OPT.dwg" };
                using (var stream = storage["PIM/PimModel.json"])
                {
                    serializer.Serialize(stream, ProductDataSet.CatalogueItems(container.Resolve<ISerializer>()).Append(drawing).ToList(), false);
                }

                storage.Save();
            }

            var lines = Run("products", "en").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(4, lines.Length);
            Assert.Contains("3\tDET-OPT\t\thttps://resources.cdn.example/public/cad/DET-OPT.dwg\tCategory: Detector, Type: Optical detector", lines);
            Assert.Contains("4\tDET-HEAT\t\t\tCategory: Detector, Type: Heat detector", lines);
        }

        [Fact]
        public void AFireProjectIsSavedAsIfcAndLoadedBack()
        {
            var file = Path.Combine(_folder, "Office.ifc");

            Run("save", file, "Office", "DET-OPT", "DET-HEAT");
            Assert.StartsWith("ISO-10303-21;", File.ReadAllText(file));

            Assert.Equal("Project Office\n  Panel Panel 1\n    Loop Loop 1\n      1 x DET-OPT (DET-OPT)\n      1 x DET-HEAT (DET-HEAT)\n", Run("load", file));
        }

        private static IContainer BuildFoundation()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            return builder.Build();
        }
    }
}
