using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD.Tests
{
    [Collection("CAD host")]
    public class LibraryServiceTests
    {
        [Fact]
        public void CreateBlocks_downloads_the_product_drawing_and_adds_its_block_with_the_product_attributes()
        {
            var drawing = Path.Combine(Path.GetTempPath(), $"product-{Guid.NewGuid():N}.dwg");
            File.WriteAllLines(drawing, new[] { "BLOCK\tblock 2", "INSERT\tblock 2\t10\t20" });
            var document = Core.Application.DocumentManager.Add("CreateBlocks.dwg");
            document.Editor.Input.Enqueue(string.Empty); // language: the Systems Designer one
            document.Editor.Input.Enqueue(string.Empty); // all products
            var log = new RecordingLog();
            var autoCad = new AutoCadService(log);
            var layers = new LayerService(autoCad);
            var library = new LibraryService(log, new OneProductGateway { DrawingUrl = new Uri(drawing) }, autoCad, layers);

            library.CreateBlocks();

            Assert.Empty(log.Errors);
            Assert.True(layers.LayerExists(layers.SsdFireProject));
            Assert.Equal("de", document.Database.SummaryInfo.CustomProperties["DEFAULTLIBRARYSSDLANGUAGE"]);
            var saved = Path.GetTempFileName();
            document.Database.SaveAs(saved);
            var lines = File.ReadAllLines(saved);
            Assert.Contains("BLOCK\tSmoke Detector - FAP-1", lines);
            Assert.Contains("ATTDEF\tSSD_ID\t7", lines);
            Assert.Contains("ATTDEF\tSSD_ORDERINGNUMBER\tS7", lines);
            Core.Application.DocumentManager.CloseDocument(document);
        }

        [Fact]
        public void CreateBlocks_takes_a_product_block_that_its_drawing_defines_but_does_not_insert()
        {
            var drawing = Path.Combine(Path.GetTempPath(), $"product-{Guid.NewGuid():N}.dwg");
            File.WriteAllLines(drawing, new[] { "BLOCK\tblock 2" });
            var document = Core.Application.DocumentManager.Add("CreateBlocksUninserted.dwg");
            document.Editor.Input.Enqueue(string.Empty);
            document.Editor.Input.Enqueue(string.Empty);
            var log = new RecordingLog();
            var autoCad = new AutoCadService(log);

            new LibraryService(log, new OneProductGateway { DrawingUrl = new Uri(drawing) }, autoCad, new LayerService(autoCad)).CreateBlocks();

            Assert.Empty(log.Errors);
            var saved = Path.GetTempFileName();
            document.Database.SaveAs(saved);
            Assert.Contains("BLOCK\tSmoke Detector - FAP-1", File.ReadAllLines(saved));
            Core.Application.DocumentManager.CloseDocument(document);
        }

        [Fact]
        public void A_missing_library_drawing_is_reported_as_a_file_not_found_cad_error()
        {
            var log = new RecordingLog();
            var autoCad = new AutoCadService(log);

            var error = Assert.Throws<CadException>(() => autoCad.OpenExternalDwgFile(new Database(false, true), "/nonexistent/library.dwg"));

            Assert.Equal(CadErrorStatus.FileNotFound, error.ErrorStatus);
            Assert.Single(log.Errors);
        }

        [Fact]
        public void Block_names_keep_letters_and_lose_forbidden_characters()
        {
            Assert.Equal("Smoke Detector - FAP1", TextService.FilterForbiddenCharacters("Smoke Detector - FAP/1"));
            Assert.Equal("Smoke Detector - FAP1", TextService.FilterForbiddenCharacters("Smoke Detector - FAP\\1"));
        }
    }
}
