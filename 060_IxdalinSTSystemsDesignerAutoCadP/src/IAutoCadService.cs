/*
 * Declares the AutoCAD access the plugin depends on: the document manager, the active document
 * with a string reference and its database, reading blocks from another database as object ids
 * paired with a point, a midpoint computed inside a caller's transaction, command-line prompts and
 * messages, custom properties and current commands.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public interface IAutoCadService
    {
        DocumentCollection DocumentManager { get; }
        Document ActiveDocument { get; }
        string ActiveDocumentReference { get; }
        Database Database { get; }
        void OpenExternalDwgFile(Database sourceDb, string path);
        System.Tuple<ObjectIdCollection, Point3d> GetBlocksFromDb(Database sourceDb);
        Point3d GetMiddlePoint(BlockTableRecord record, Transaction transaction);
        string GetString(string message);
        void WriteMessage(string message);
        void WriteCustomProperty(string key, string value);
        string GetCurrentCommands();
    }
}
