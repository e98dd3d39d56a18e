using System;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD.Tests
{
    [Collection("CAD host")]
    public class ConfigureLibraryTests
    {
        static (LibraryService, Autodesk.AutoCAD.ApplicationServices.Document, BlockModel) OpenDrawing(params string[] lines)
        {
            var path = Path.Combine(Path.GetTempPath(), $"drawing-{Guid.NewGuid():N}.dwg");
            File.WriteAllLines(path, lines);
            var document = Core.Application.DocumentManager.Add(path);
            var log = new RecordingLog();
            var autoCad = new AutoCadService(log);
            var library = new LibraryService(log, new OneProductGateway(), autoCad, new LayerService(autoCad));
            using (var transaction = document.Database.TransactionManager.StartTransaction())
            {
                var blocks = (BlockTable)transaction.GetObject(document.Database.BlockTableId, OpenMode.ForRead);
                return (library, document, new BlockModel { Name = "Det", ObjectId = blocks["Det"].Handle.Value });
            }
        }

        [Fact]
        public void Linking_a_drawing_block_to_a_library_product_writes_the_product_into_the_block_and_its_references()
        {
            var (library, document, block) = OpenDrawing("BLOCK\tDet", "INSERT\tDet\t0\t0");

            Assert.True(library.EnrichBlockWithSsdAttributes(block, new BlockModel { ProductId = 7 }, true));

            var saved = Path.GetTempFileName();
            document.Database.SaveAs(saved);
            var lines = File.ReadAllLines(saved);
            Assert.Contains("ATTDEF\tSSD_ID\t7", lines);
            Assert.Contains("ATTRIB\tSSD_ID\t7", lines);
            Assert.Contains("ATTRIB\tSSD_PRODUCT\tFAP-1", lines);
            Core.Application.DocumentManager.CloseDocument(document);
        }

        [Fact]
        public void Relinking_a_block_whose_product_is_no_longer_offered_replaces_its_old_attributes()
        {
            var (library, document, block) = OpenDrawing("BLOCK\tDet", "ATTDEF\tSSD_ID\t3", "ATTDEF\tSSD_DESCRIPTION1\tHeat",
                "INSERT\tDet\t0\t0", "ATTRIB\tSSD_ID\t3", "ATTRIB\tSSD_DESCRIPTION1\tHeat");

            Assert.True(library.EnrichBlockWithSsdAttributes(block, new BlockModel { ProductId = 7 }, true));

            var saved = Path.GetTempFileName();
            document.Database.SaveAs(saved);
            var lines = File.ReadAllLines(saved);
            Assert.Contains("ATTRIB\tSSD_ID\t7", lines);
            Assert.DoesNotContain("ATTDEF\tSSD_DESCRIPTION1\tHeat", lines);
            Assert.DoesNotContain("ATTRIB\tSSD_DESCRIPTION1\tHeat", lines);
            Core.Application.DocumentManager.CloseDocument(document);
        }

        [Fact]
        public void A_block_on_a_locked_layer_is_reported_as_a_locked_layer_cad_error_and_left_unchanged()
        {
            var (library, document, block) = OpenDrawing("LAYER\t0\t1", "BLOCK\tDet", "INSERT\tDet\t0\t0");

            var error = Assert.Throws<CadException>(() => library.EnrichBlockWithSsdAttributes(block, new BlockModel { ProductId = 7 }, true));

            Assert.Equal(CadErrorStatus.OnLockedLayer, error.ErrorStatus);
            var saved = Path.GetTempFileName();
            document.Database.SaveAs(saved);
            Assert.DoesNotContain("ATTRIB\tSSD_ID\t7", File.ReadAllLines(saved));
            Core.Application.DocumentManager.CloseDocument(document);
        }
    }
}
