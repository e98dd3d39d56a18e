using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp.Tests
{
    /// <summary>
    /// Product catalogue import (PIM XML) and product photo/icon download, with the modules joined
    /// as the desktop app joins them and a local resource server.
    /// </summary>
    public sealed class PimImportTests : IDisposable
    {
        private const string Svg = "<svg viewBox=\"0 0 10 10\"><rect x=\"1\" y=\"1\" width=\"8\" height=\"8\"/></svg>";
        private static readonly byte[] Photo = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };

        private readonly string _catalogue = Path.Combine(Path.GetTempPath(), "ssd-pim-" + Guid.NewGuid().ToString("N"));
        private readonly ResourceServerStandIn _server;
        private readonly IContainer _container;

        public PimImportTests()
        {
            _server = new ResourceServerStandIn(new Dictionary<string, byte[]>
            {
                ["/PrivateResources/det-opt.jpg"] = Photo,
                ["/PrivateResources/det-opt.svg"] = Encoding.UTF8.GetBytes(Svg),
            });
            WriteCatalogue();

            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new PIM.Imp.Module());
            builder.RegisterModule(new Model.Imp.Module());
            _container = builder.Build();
            var storage = _container.Resolve<IDataStorage>();
            storage.Reset();
            using (var stream = storage["Model.json"])
            {
                _container.Resolve<IStreamSerializer>().Serialize(stream, ProductDataSet.Model(), false);
            }
        }

        public void Dispose()
        {
            _container.Dispose();
            _server.Dispose();
            Directory.Delete(_catalogue, true);
        }

        [Fact]
        public void TheImportReadsTheCatalogueOfTheModelsProductsAndDownloadsTheIcons()
        {
            // the catalogue in use so far is empty; the import reads the new one from its folder
            WriteStoredCatalogue();
            var import = _container.Resolve<IProductInfoXmlStorageProvider>(new TypedParameter(typeof(string), _catalogue));

            var items = import.Items.ToList();

            Assert.All(items, i => Assert.Equal("DET-OPT", i.Ctn));
            Assert.Equal("SAP-4711", items.Single(i => i.Property == "SAPNumber").Value);
            Assert.Equal(_server.BaseUrl + "/PrivateResources/det-opt.jpg", items.Single(i => i.Property == "PhotoUrl").Value);
            Assert.Equal(Svg, items.Single(i => i.Property == "IconData").Value);
        }

        [Fact]
        public async Task AProductPhotoIsDownloadedFromItsCatalogueAddress()
        {
            var photoUrl = _server.BaseUrl + "/PrivateResources/det-opt.jpg";
            WriteStoredCatalogue(new PimItem { Ctn = "DET-OPT", Property = "PhotoUrl", Value = photoUrl });
            var photos = _container.Resolve<IProductPhotosService>();
            photos.Initialize(new[] { "DET-OPT", "DET-HEAT" });

            var photo = await photos.GetPhotoDataByNameAsync("DET-OPT");

            Assert.Equal(photoUrl, photo.Item1);
            Assert.Equal(Photo, photo.Item2);
            Assert.Null(await photos.GetPhotoDataByNameAsync("DET-HEAT"));
        }

        [Fact]
        public void LocalizedPropertiesAreFoundBesideUniversalOnesAndAfterALanguageQuery()
        {
            WriteStoredCatalogue(
                new PimItem { Ctn = "DET-OPT", Property = "SAPNumber", Value = "SAP-4711" },
                new PimItem { Ctn = "DET-OPT", Property = "Tender", Aspects = new[] { "de-DE" }, Value = "Melder" },
                new PimItem { Ctn = "DET-OPT", Property = "Tender", Aspects = new[] { "en-GB" }, Value = "Detector" });
            var products = _container.Resolve<IProductInfoProvider>();

            Assert.Single(products.GetProductPropertiesWithLanguage("DET-OPT", "de"));
            Assert.Equal("Melder", products.GetProductLocalizedProperty("DET-OPT", "Tender", "de").Value);
            Assert.Equal("Detector", products.GetProductLocalizedProperty("DET-OPT", "Tender", "fr").Value);
        }

        private void WriteStoredCatalogue(params PimItem[] items)
        {
            using (var stream = _container.Resolve<IDataStorage>()["PIM/PimModel.json"])
            {
                _container.Resolve<IStreamSerializer>().Serialize(stream, items.ToList(), false);
            }
        }

        private void WriteCatalogue()
        {
            Directory.CreateDirectory(Path.Combine(_catalogue, "xml"));
            File.WriteAllText(Path.Combine(_catalogue, "xml", "categories.xml"),
                "<categories><product type=\"Product\" src=\"det-opt.xml\"/><product type=\"Product\" src=\"unknown.xml\"/></categories>");
            File.WriteAllText(Path.Combine(_catalogue, "det-opt.xml"),
                "<root><product CommercialTypeNumber=\"DET-OPT\" SAPNumber=\"SAP-4711\"><content><product-photos>" +
                $"<photos><photo name=\"{_server.BaseUrl}/PrivateResources/det-opt.jpg\"/></photos>" +
                $"<icons><photo name=\"{_server.BaseUrl}/PrivateResources/det-opt.svg\"/></icons>" +
                "</product-photos></content></product></root>");
            File.WriteAllText(Path.Combine(_catalogue, "unknown.xml"),
                "<root><product CommercialTypeNumber=\"NOT-IN-MODEL\" SAPNumber=\"SAP-1\"/></root>");
            File.WriteAllText(Path.Combine(_catalogue, "Technical-data.xml"), "<technical-data/>");
            File.WriteAllText(Path.Combine(_catalogue, "PlanningTool-Taxonomy-Fire.xml"), "<root><taxonomy/><translations/></root>");
        }
    }
}
