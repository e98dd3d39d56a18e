using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Tests
{
    public class PluginTests
    {
        class QuotedLanguageGateway : IGatewayService
        {
            public IEnumerable<SsdProduct> GetProducts() => new SsdProduct[0];
            public IEnumerable<SsdProduct> GetProducts(string language) => new SsdProduct[0];
            public void SaveProject(string filePath, ProjectModel projectData) { }
            public string GetLanguage() => "\"de-DE\"";
        }

        [Fact]
        public void SetupLanguage_takes_the_Systems_Designer_language_but_keeps_the_number_format()
        {
            var before = CultureInfo.CurrentCulture;
            var decimalSeparator = before.NumberFormat.NumberDecimalSeparator;
            try
            {
                new LanguageComponent(new QuotedLanguageGateway()).SetupLanguage();

                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(decimalSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
                CultureInfo.CurrentUICulture = before;
            }
        }

        class UriWritingClient : IWebClientService
        {
            public void DownloadFile(System.Uri address, string fileName) => System.IO.File.WriteAllText(fileName, address.AbsoluteUri);
        }

        [Fact]
        public void Two_drawing_links_ending_in_the_same_file_name_are_downloaded_each()
        {
            var download = new Services.Gateway.DownloadService(new UriWritingClient());
            var folder = "https://assets.example/" + System.Guid.NewGuid().ToString("N");
            var uris = new[] { new System.Uri(folder + "/de/block.dwg"), new System.Uri(folder + "/en/block.dwg") };
            var paths = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(uris, download.DownloadFile));
            var texts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(paths, System.IO.File.ReadAllText));
            paths.ForEach(System.IO.File.Delete);
            Assert.Equal(new[] { uris[0].AbsoluteUri, uris[1].AbsoluteUri }, texts);
        }

        [Fact]
        public void The_plugin_does_not_start_without_an_installed_Systems_Designer()
        {
            Assert.Throws<SystemsDesignerNotFoundException>(() => new PluginApplication().Initialize());
        }
    }
}
