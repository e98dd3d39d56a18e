/*
 * Wraps access to the running AutoCAD application: the document manager, the active document and
 * its database, editor messages and prompts, custom drawing properties and the CMDNAMES system
 * variable. The active document is looked up again on every access, so each member acts on
 * whichever drawing is current. It also loads external DWG files into a database the caller
 * supplies, logging any AutoCAD error and turning bad-version and file-not-found errors into
 * CadException. From a database, it gathers the ids of named, non-layout block definitions
 * together with a centre point taken from one block reference.
 */
using System;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using AcCore = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class AutoCadService : IAutoCadService
    {
        readonly ILogService _logService;
        const string CommandNames = "CMDNAMES";

        public AutoCadService(ILogService logService) => _logService = logService;

        public DocumentCollection DocumentManager => AcCore.DocumentManager;

        public Document ActiveDocument => DocumentManager.MdiActiveDocument;

        /// <summary>
        /// The reference is the hash code of the active document object, written as a string, so it
        /// tells documents apart only as far as their hash codes differ.
        /// </summary>
        public string ActiveDocumentReference => DocumentManager.MdiActiveDocument.GetHashCode().ToString();

        public Database Database => ActiveDocument.Database;

        /// <summary>
        /// The centre stays at the origin when no qualifying block has a reference.
        /// </summary>
        public Tuple<ObjectIdCollection, Point3d> GetBlocksFromDb(Database sourceDb)
        {
            var ids = new ObjectIdCollection();
            var center = new Point3d();

            using (var trans = sourceDb.TransactionManager.StartTransaction())
            {
                // Each qualifying block contributes its id, but the returned centre comes only
                // from the last qualifying block enumerated that has a reference.
                foreach (ObjectId id in (SymbolTable)(trans.GetObject(sourceDb.BlockTableId, OpenMode.ForRead, false) as BlockTable))
                {
                    var record = trans.GetObject(id, OpenMode.ForWrite, false) as BlockTableRecord;

                    if (!record.IsAnonymous && !record.IsLayout)
                    {
                        // GetMiddlePoint reads reference index 0, so this count check keeps that
                        // index in range.
                        if (record.GetBlockReferenceIds(true, true).Count > 0)
                            center = GetMiddlePoint(record, trans);
                        ids.Add(id);
                    }

                    // Each record is disposed at the end of its own iteration.
                    record.Dispose();
                }
            }

            return new Tuple<ObjectIdCollection, Point3d>(ids, center);
        }

        /// <summary>
        /// The caller must pass a record with at least one reference. Only the first reference is
        /// used. Its extents are averaged on X and Y, and Z is forced to 0: min (0,0), max (10,4)
        /// gives (5,2,0).
        /// </summary>
        public Point3d GetMiddlePoint(BlockTableRecord record, Transaction transaction)
        {
            var objectId = record.GetBlockReferenceIds(true, true)[0];
            var blockRef = transaction.GetObject(objectId, OpenMode.ForRead) as BlockReference;

            var xMiddlePosition = (blockRef.GeometricExtents.MaxPoint.X + blockRef.GeometricExtents.MinPoint.X) / 2;
            var yMiddlePosition = (blockRef.GeometricExtents.MaxPoint.Y + blockRef.GeometricExtents.MinPoint.Y) / 2;

            return new Point3d(xMiddlePosition, yMiddlePosition, 0);
        }

        public void OpenExternalDwgFile(Database sourceDb, string path)
        {
            try
            {
                // The file is opened with read sharing and code-page conversion allowed, and with
                // no password.
                sourceDb.ReadDwgFile(path, FileShare.Read, true, string.Empty);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exception)
            {
                _logService.Error(exception, exception.Message);

                // InvalidDwgVersion belongs to CadErrorStatus, so it is compared as an int. Only
                // these two statuses are wrapped. Any other error is rethrown with `throw;`, which
                // keeps its stack.
                if ((int)exception.ErrorStatus == (int)CadErrorStatus.InvalidDwgVersion || exception.ErrorStatus == ErrorStatus.FileNotFound)
                {
                    throw new CadException((CadErrorStatus)exception.ErrorStatus, exception.Message, exception);
                }

                throw;
            }
        }

        public void WriteMessage(string message) => ActiveDocument.Editor.WriteMessage(message);

        /// <summary>
        /// A null prompt result or a null string yields an empty string, so callers never receive
        /// null.
        /// </summary>
        public string GetString(string message) => ActiveDocument.Editor.GetString(message)?.StringResult ?? string.Empty;

        public void WriteCustomProperty(string key, string value)
        {
            // The summary info is copied into a builder and then assigned back, so the change
            // reaches the database only through that assignment. An existing key is overwritten.
            var databaseSummaryInfoBuilder = new DatabaseSummaryInfoBuilder(Database.SummaryInfo);
            databaseSummaryInfoBuilder.CustomPropertyTable[key] = value;

            Database.SummaryInfo = databaseSummaryInfoBuilder.ToDatabaseSummaryInfo();
        }

        /// <summary>
        /// CMDNAMES holds the names of the commands now active, and its value is converted to text.
        /// </summary>
        public string GetCurrentCommands() => AcCore.GetSystemVariable(CommandNames).ToString();
    }
}
