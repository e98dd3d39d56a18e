// Stand-in for the CAD host's drawing file reader and writer (the binary drawing format belongs to
// the CAD program, which cannot run here). A drawing of this stand-in is a plain text file, one
// item a line, fields separated by tabs:
//   LAYER name locked(0/1)            BLOCK name                 ATTDEF tag text  (of the last BLOCK)
//   INSERT blockname x y  (in model space)                       ATTRIB tag text  (of the last INSERT)
// Any other line means the file is no drawing of this stand-in (ErrorStatus.InvalidDwgVersion).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public static class DrawingFile
    {
        public static void Read(Database database, string fileName)
        {
            var blocks = (BlockTable)database.Find(database.BlockTableId.HandleValue);
            var layers = (LayerTable)database.Find(database.LayerTableId.HandleValue);
            if (!blocks.Has(BlockTableRecord.ModelSpace))
            {
                blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            }
            var modelSpace = (BlockTableRecord)database.Find(blocks[BlockTableRecord.ModelSpace].HandleValue);
            BlockTableRecord block = null;
            BlockReference reference = null;
            foreach (var line in File.ReadAllLines(fileName).Where(l => l.Length > 0))
            {
                var fields = line.Split('\t');
                string Field(int i) => i < fields.Length ? fields[i] : string.Empty;
                switch (fields[0])
                {
                    case "LAYER" when layers.Has(Field(1)):
                        ((LayerTableRecord)database.Find(layers[Field(1)].HandleValue)).IsLocked = Field(2) == "1";
                        break;
                    case "LAYER":
                        layers.Add(new LayerTableRecord { Name = Field(1), IsLocked = Field(2) == "1" });
                        break;
                    case "BLOCK":
                        block = new BlockTableRecord { Name = Field(1) };
                        blocks.Add(block);
                        break;
                    case "ATTDEF" when block != null:
                        block.AppendEntity(new AttributeDefinition { Tag = Field(1), TextString = Field(2) });
                        break;
                    case "INSERT" when blocks.Has(Field(1)):
                        reference = new BlockReference(new Point3d(Number(Field(2)), Number(Field(3)), 0), blocks[Field(1)]);
                        modelSpace.AppendEntity(reference);
                        break;
                    case "ATTRIB" when reference != null:
                        reference.AttributeCollection.AppendAttribute(new AttributeReference { Tag = Field(1), TextString = Field(2) });
                        break;
                    default:
                        throw new Exception(ErrorStatus.InvalidDwgVersion);
                }
            }
        }

        public static void Write(Database database, string fileName)
        {
            var lines = new List<string>();
            var objects = database.Objects.Where(o => !o.IsErased).ToList();
            lines.AddRange(objects.OfType<LayerTableRecord>().Select(l => $"LAYER\t{l.Name}\t{(l.IsLocked ? 1 : 0)}"));
            foreach (var block in objects.OfType<BlockTableRecord>().Where(b => !b.IsLayout))
            {
                lines.Add($"BLOCK\t{block.Name}");
                lines.AddRange(objects.OfType<AttributeDefinition>().Where(a => a.OwnerId == block.ObjectId).Select(a => $"ATTDEF\t{a.Tag}\t{a.TextString}"));
            }
            foreach (var reference in objects.OfType<BlockReference>())
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "INSERT\t{0}\t{1}\t{2}", reference.Name, reference.Position.X, reference.Position.Y));
                lines.AddRange(objects.OfType<AttributeReference>().Where(a => a.OwnerId == reference.ObjectId).Select(a => $"ATTRIB\t{a.Tag}\t{a.TextString}"));
            }
            File.WriteAllLines(fileName, lines);
        }

        static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);
    }
}
