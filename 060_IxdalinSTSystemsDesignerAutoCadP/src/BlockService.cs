/*
 * Bridges AutoCAD's document and database events to plugin-level events, and reads and writes
 * block references and their attributes in the active drawing. Initialize must run first: it
 * subscribes to the document manager and attaches database handlers to every open drawing, and
 * Terminate reverses both. Each document is identified in outgoing events by its hash code as a
 * string, so every event from one open document carries the same key. Attribute edits made outside
 * any running command are reported in two steps: a ModifyAttribute event when a read-only-tagged
 * attribute is opened for modify, then UpdatedDevice and ResetAttribute events once the change
 * lands. Reads and writes each use their own transaction on the current database, and writes lock
 * the active document where the code takes the lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Windows.Data;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using ADbObject = Autodesk.AutoCAD.DatabaseServices.DBObject;
using AutoCadException = Autodesk.AutoCAD.Runtime.Exception;
using DbTransaction = Autodesk.AutoCAD.DatabaseServices.Transaction;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using ObjectId = Autodesk.AutoCAD.DatabaseServices.ObjectId;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
   [SuppressMessage("NDepend", "ND1007:AvoidTypesWithPoorCohesion", Justification = "Can be removed after PBI 125528", Scope = "deep")]
   public class BlockService : IBlockService, IService
    {
        /// <summary>
        /// Extension that GetDocumentFilePath puts on a drawing's file name to form the path
        /// reported with document events.
        /// </summary>
        private const string IfcExtension = "ifc";
        /// <summary>
        /// Document count at which HandleAllDocumentsClosed raises ClosedAllDocuments; it is
        /// compared while a document is being destroyed.
        /// </summary>
        private const int NoDocumentsCount = 1;
        private readonly IAutoCadService _autoCadService;
        /// <summary>
        /// Exact global command names that make HandleSaveEvent raise SavedDocument; the match is
        /// case-sensitive and whole-string.
        /// </summary>
        private readonly List<string> _saveEvents = new List<string> { "#QSAVE", "#SAVE", "#SAVEAS" };
        /// <summary>
        /// Commands whose end or cancellation makes SyncCommands raise UpdatedDocument; any command
        /// not listed here does not raise it.
        /// </summary>
        private readonly List<string> _changedEvents = new List<string> { "DROPGEOM", "PASTECLIP", "U", "ERASE", "RENAME", "UNDO", "-INSERT", "COPY", "ARRAY", "ARRAYRECT", "ARRAYPOLAR", "ARRAYPATH", "ARRAYEDIT", "ARRAYCLASSIC", "ARRAYCLOSE" };

        public BlockService(IAutoCadService autoCadService)
        {
            _autoCadService = autoCadService;
        }

        /// <summary>
        /// Document-level events carry the hash-code key from GetHashCode().ToString(), and the
        /// open, save and update events also carry the derived .ifc path.
        /// </summary>
        public event EventHandler<AttributesEventArgs> UpdatedDevice;
        public event EventHandler<DocumentEventArgs> NewDocument;
        public event EventHandler<DocumentEventArgs> SavedDocument;
        public event EventHandler<DocumentEventArgs> UpdatedDocument;
        public event EventHandler<DocumentEventArgs> ClosedDocument;
        public event EventHandler<DocumentEventArgs> ActivatedDocument;
        public event EventHandler<EventArgs> ClosedAllDocuments;
        public event EventHandler<AttributesEventArgs> ModifyAttribute;
        public event EventHandler<AttributesEventArgs> ResetAttribute;

        /// <summary>
        /// Subscribes first and then binds the drawings already open, because DocumentCreated fires
        /// only for documents created after the subscription.
        /// </summary>
        public void Initialize()
        {
            _autoCadService.DocumentManager.DocumentCreated += HandleDocumentCreated;
            _autoCadService.DocumentManager.DocumentLockModeChanged += HandleSaveEvent;
            _autoCadService.DocumentManager.DocumentToBeDestroyed += HandleCloseDocument;
            _autoCadService.DocumentManager.DocumentDestroyed += HandleAllDocumentsClosed;
            _autoCadService.DocumentManager.DocumentActivated += HandleDocumentActivated;

            // Bind documents that already exist
            foreach (Document document in _autoCadService.DocumentManager)
            {
                NewDocumentCreated(document);
            }
        }

        /// <summary>
        /// Handles a null event argument or document by sending a null key rather than throwing.
        /// </summary>
        private void HandleDocumentActivated(object sender, DocumentCollectionEventArgs e)
        {
            ActivatedDocument?.Invoke(this, new DocumentEventArgs
            {
                Document = e?.Document is null ? null : e.Document.GetHashCode().ToString()
            });
        }

        /// <summary>
        /// Removes the same handlers Initialize added and detaches the database handlers from every
        /// document that is still open.
        /// </summary>
        public void Terminate()
        {
            _autoCadService.DocumentManager.DocumentCreated -= HandleDocumentCreated;
            _autoCadService.DocumentManager.DocumentLockModeChanged -= HandleSaveEvent;
            _autoCadService.DocumentManager.DocumentToBeDestroyed -= HandleCloseDocument;
            _autoCadService.DocumentManager.DocumentDestroyed -= HandleAllDocumentsClosed;
            _autoCadService.DocumentManager.DocumentActivated -= HandleDocumentActivated;

            foreach (Document document in _autoCadService.DocumentManager)
            {
                UnBindObjectEvents(document);
            }
        }

        /// <summary>
        /// Collects devices from model space only; blocks inserted in paper-space layouts or nested
        /// in other blocks are not visited.
        /// </summary>
        public List<DeviceModel> GetExistingDevices()
        {
            var listExistingDevice = new List<DeviceModel>();

            using (DbTransaction trans = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                var blockTable = trans.GetObject(_autoCadService.Database.BlockTableId, OpenMode.ForRead) as BlockTable;
                var blockTableRecord = trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;

                var blockReferenceClass = Autodesk.AutoCAD.Runtime.RXObject.GetClass(typeof(BlockReference));
                foreach (ObjectId objId in blockTableRecord)
                {
                    // Comparing the runtime class before opening avoids a GetObject call for every
                    // non-block entity in model space.
                    if (objId.ObjectClass == blockReferenceClass)
                    {
                        var blockRef = trans.GetObject(objId, OpenMode.ForRead) as BlockReference;

                        var attributeReferences = blockRef.GetAttributeReferences().ToList();
                        // Only references whose attributes pass IsFireBlock become devices; other
                        // block references are skipped.
                        if (attributeReferences.IsFireBlock())
                        {
                            listExistingDevice.Add(blockRef.ToDevice(attributeReferences, blockRef.ObjectId));
                        }
                    }
                }
            }

            return listExistingDevice;
        }

        /// <summary>
        /// Lists named block definitions, leaving out anonymous blocks and layout records such as
        /// model and paper space, sorted by name after the transaction closes.
        /// </summary>
        public List<BlockModel> GetAllBlocksFromActiveDocument()
        {
            var listExistingBlocks = new List<BlockModel>();

            var database = _autoCadService.Database;
            {
                using (DbTransaction trans = database.TransactionManager.StartTransaction())
                {
                    var blockTable = trans.GetObject(database.BlockTableId, OpenMode.ForRead, false) as BlockTable;

                    foreach (ObjectId objId in blockTable)
                    {
                        var blockTableRecord = trans.GetObject(objId, OpenMode.ForRead, false) as BlockTableRecord;
                        if (!blockTableRecord.IsAnonymous && !blockTableRecord.IsLayout)
                        {
                            // The id is the handle value, which GetObjectIdFromDb can later turn
                            // back into an ObjectId.
                            listExistingBlocks.Add(new BlockModel
                            {
                                ObjectId = blockTableRecord.ObjectId.Handle.Value,
                                Name = blockTableRecord.Name,
                                ProductId = GetProductIdLinkedToBlock(blockTableRecord)
                            });
                        }
                    }
                }
            }
            return listExistingBlocks.OrderBy(p => p.Name).ToList();
        }

        object IBlockService.GetPreviewIconFromBlock(long objectId) => GetPreviewIconFromBlock(objectId);

        /// <summary>
        /// Takes a handle value such as one from GetAllBlocksFromActiveDocument and returns the
        /// thumbnail of that block definition as a frozen BitmapImage.
        /// </summary>
        public BitmapImage GetPreviewIconFromBlock(long objectId)
        {
            BitmapImage previewIcon = null;
            var database = _autoCadService.Database;
            {
                using (DbTransaction trans = database.TransactionManager.StartTransaction())
                {
                    var blockTable = trans.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                    var blockId = database.GetObjectIdFromDb(objectId);

                    // The using disposes the opened record once the thumbnail has been converted,
                    // which happens before the transaction ends.
                    using (var blockReference = trans.GetObject(blockId, OpenMode.ForRead) as BlockTableRecord)
                    {
                        previewIcon = ImageSourceToBitmapImage(CMLContentSearchPreviews.GetBlockTRThumbnail(blockReference) as BitmapSource);
                    }
                }
            }

            return previewIcon;
        }

        /// <summary>
        /// Reads the pickfirst selection, i.e. what the user had selected before the call; if none
        /// is available the status is not OK and the list is empty.
        /// </summary>
        public List<DeviceModel> GetSelectedDevices()
        {
            var listSelectedDevice = new List<DeviceModel>();
            Editor editor = _autoCadService.ActiveDocument.Editor;
            using (_autoCadService.ActiveDocument.LockDocument())
            using (DbTransaction trans = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                PromptSelectionResult result = editor.SelectImplied();
                if (result.Status == PromptStatus.OK)
                {
                    foreach (ObjectId objId in result.Value.GetObjectIds())
                    {
                        // Erased objects are opened too (the third argument is true), and anything
                        // that is not a block reference casts to null and is skipped.
                        var blockRef = trans.GetObject(objId, OpenMode.ForRead, true) as BlockReference;
                        if (blockRef != null)
                        {
                            var attributeReferences = blockRef.GetAttributeReferences().ToList();
                            if (attributeReferences.IsFireBlock())
                            {
                                listSelectedDevice.Add(blockRef.ToDevice(attributeReferences, objId));
                            }
                        }
                    }
                }
            }

            return listSelectedDevice;
        }

        /// <summary>
        /// Turns handle values into ObjectIds and sets them as the editor's implied selection while
        /// the document is locked.
        /// </summary>
        public void SelectDevices(List<long> blockIds)
        {
            Editor editor = _autoCadService.ActiveDocument.Editor;
            var objectIds = GetObjectIds(_autoCadService.Database, blockIds).ToArray();

            using (_autoCadService.ActiveDocument.LockDocument())
            using (_autoCadService.ActiveDocument.Database.TransactionManager.StartTransaction())
            {
                editor.SetImpliedSelection(objectIds);
            }
        }

        /// <summary>
        /// Writes panel and loop names into the matching attributes of each device's block; a null
        /// name leaves that attribute as it is.
        /// </summary>
        public void UpdatePropertyPanelAndLoopToAllSelectBlocks(string panelName, string loopName,
            List<DeviceModel> devices)
        {
            try
            {
                var database = _autoCadService.Database;
                using (_autoCadService.ActiveDocument.LockDocument())
                using (DbTransaction transaction = database.TransactionManager.StartTransaction())
                {
                    foreach (DeviceModel device in devices)
                    {
                        ObjectId objId = GetObjectIdFromDb(database, device.DeviceId);

                        // Opening for write requires the document lock taken above; an entity on a
                        // locked layer raises the OnLockedLayer error handled below.
                        if (transaction.GetObject(objId, OpenMode.ForWrite) is BlockReference blockReference)
                        {
                            // SingleOrDefault throws if a block carries two attributes with the
                            // Panel tag, and returns null when it has none, which skips the write.
                            var panelAttributeReference =
                                blockReference.GetAttributeReferences()
                                    .SingleOrDefault(c => c.Tag == BlockAttributes.Panel);
                            if (panelAttributeReference != null && panelName != null)
                            {
                                // Switches the attribute to write mode before assigning; the same
                                // happens for the loop attribute below.
                                panelAttributeReference.UpgradeOpen();
                                panelAttributeReference.TextString = panelName;
                            }

                            var loopAttributeReference =
                                blockReference.GetAttributeReferences().SingleOrDefault(c => c.Tag == BlockAttributes.Loop);
                            if (loopAttributeReference != null && loopName != null)
                            {
                                loopAttributeReference.UpgradeOpen();
                                loopAttributeReference.TextString = loopName;
                            }
                        }
                    }

                    // All devices are committed together; if an exception escapes the loop,
                    // disposing the uncommitted transaction discards every change made so far.
                    transaction.Commit();
                }
            }
            catch (AutoCadException ex)
            {
                // Only a locked-layer failure is translated into a CadException with
                // LockViolation; any other AutoCAD error is rethrown unchanged with its stack.
                if (ex.ErrorStatus == Autodesk.AutoCAD.Runtime.ErrorStatus.OnLockedLayer)
                {
                    throw new CadException(CadErrorStatus.LockViolation, ex.Message, ex);
                }

                throw;
            }
        }

        /// <summary>
        /// Sets the text of one attribute reference found by handle value; if the handle does not
        /// resolve to an attribute reference nothing changes, though the transaction is still
        /// committed.
        /// </summary>
        public void WriteAttibute(long id, string value)
        {
            var objectId = GetObjectIdFromDb(_autoCadService.Database, id);

            using (DbTransaction trans = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                var attr = trans.GetObject(objectId, OpenMode.ForRead) as AttributeReference;
                if (attr != null)
                {
                    attr.UpgradeOpen();
                    attr.TextString = value;
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// Resolves each handle value in input order; handles that are not found give ObjectId.Null
        /// entries instead of being dropped.
        /// </summary>
        private List<ObjectId> GetObjectIds(Database db, List<long> blockIds)
        {
            return blockIds.Select(blockId => new
            {
                blockId,
                objectId = GetObjectIdFromDb(db, blockId)
            }).Select(a => a.objectId).ToList();
        }

        /// <summary>
        /// Builds a Handle from the stored long value; if the database has no such handle, the out
        /// variable keeps its default, ObjectId.Null.
        /// </summary>
        private ObjectId GetObjectIdFromDb(Database db, long longId)
        {
            var handle = new Handle(longId);
            db.TryGetObjectId(handle, out var objId);
            return objId;
        }

        /// <summary>
        /// Reads the ProductId attribute definition of a block definition; no such definition gives
        /// null, and more than one throws from SingleOrDefault.
        /// </summary>
        private int? GetProductIdLinkedToBlock(BlockTableRecord btr)
        {
            var attrDefinition = btr.GetAttributeDefinitions()
                .SingleOrDefault(c => c.Tag == BlockAttributes.ProductId);

            int? productId = null;

            if (attrDefinition != null)
            {
                // A text that does not parse leaves value at 0, so a definition with text "abc"
                // yields 0 rather than null.
                int.TryParse(attrDefinition.TextString, out int value);
                productId = value;
            }

            return productId;
        }

        /// <summary>
        /// Converts a WPF BitmapSource by encoding it as a BMP into memory and decoding that stream
        /// into a BitmapImage.
        /// </summary>
        private static BitmapImage ImageSourceToBitmapImage(BitmapSource src)
        {
            var ms = new MemoryStream();
            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(src));
            encoder.Save(ms);
            ms.Flush();
            return LoadBitmapImageFromStream(ms);
        }

        private static BitmapImage LoadBitmapImageFromStream(MemoryStream ms)
        {
            var image = new BitmapImage();
            // Rewinds to the start because Save leaves the position at the end of the written
            // data, where decoding would find nothing.
            ms.Position = 0;
            image.BeginInit();
            image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
            // OnLoad reads all pixels during EndInit, so the image does not rely on the stream
            // being read again later.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.UriSource = null;
            image.StreamSource = ms;
            image.EndInit();
            // Freezing makes the image read-only, and a frozen WPF object can be used from threads
            // other than the one that created it.
            image.Freeze();
            return image;
        }

        /// <summary>
        /// Hooks the two database events that drive attribute tracking; UnBindObjectEvents removes
        /// exactly these handlers.
        /// </summary>
        private void BindObjectEvents(Document document)
        {
            Database database = document.Database;
            database.ObjectModified += OnObjectModified;
            database.ObjectOpenedForModify += OnObjectOpenedForModify;
        }

        private void UnBindObjectEvents(Document document)
        {
            Database database = document.Database;
            database.ObjectModified -= OnObjectModified;
            database.ObjectOpenedForModify -= OnObjectOpenedForModify;
        }

        /// <summary>
        /// Raises ClosedDocument with the document's key before AutoCAD destroys the document; a
        /// null document raises nothing.
        /// </summary>
        private void HandleCloseDocument(object sender, DocumentCollectionEventArgs e)
        {
            if (e.Document != null)
            {
                ClosedDocument?.Invoke(this, new DocumentEventArgs
                {
                    Document = e.Document.GetHashCode().ToString()
                });
            }
        }

        /// <summary>
        /// Fires ClosedAllDocuments when the manager still reports NoDocumentsCount (1) documents
        /// as one is destroyed.
        /// </summary>
        private void HandleAllDocumentsClosed(object sender, DocumentDestroyedEventArgs e)
        {
            if (_autoCadService.DocumentManager.Count == NoDocumentsCount)
            {
                ClosedAllDocuments?.Invoke(this, new EventArgs());
            }
        }

        private void HandleDocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            NewDocumentCreated(e.Document);
        }

        /// <summary>
        /// Announces the document with its key and .ifc path, then attaches its database and
        /// command handlers.
        /// </summary>
        private void NewDocumentCreated(Document document)
        {
            NewDocument?.Invoke(this, new DocumentEventArgs
            {
                Document = document.GetHashCode().ToString(),
                FilePath = GetDocumentFilePath(document)
            });

            // Removing a handler that is not attached does nothing in .NET, so unbinding first
            // leaves exactly one subscription even if this runs twice for one document.
            UnBindObjectEvents(document);
            BindObjectEvents(document);

            // The lambdas capture the document so SyncCommands knows which drawing the command ran
            // in; they are not removed in Terminate.
            document.CommandCancelled += (sender, args) => SyncCommands(document, args);
            document.CommandEnded += (sender, args) => SyncCommands(document, args);
        }

        /// <summary>
        /// Raises UpdatedDocument only for command names listed in _changedEvents, whether the
        /// command ended or was cancelled.
        /// </summary>
        private void SyncCommands(Document document, CommandEventArgs args)
        {
            if (_changedEvents.Any(c => c == args.GlobalCommandName))
            {
                UpdatedDocument?.Invoke(this, new DocumentEventArgs
                {
                    Document = document.GetHashCode().ToString(),
                    FilePath = GetDocumentFilePath(document)
                });
            }
        }

        /// <summary>
        /// Runs before the object is changed; changes made while a command is active are ignored
        /// here and in OnObjectModified.
        /// </summary>
        private void OnObjectOpenedForModify(object sender, ObjectEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_autoCadService.GetCurrentCommands()))
            {
                return;
            }

            // At this point TextString still holds the value before the edit, so ModifyAttribute
            // carries the old value of a read-only attribute.
            SaveValuesForReadOnlyAttributes(e.DBObject);
        }

        private void OnObjectModified(object sender, ObjectEventArgs args)
        {
            if (!string.IsNullOrWhiteSpace(_autoCadService.GetCurrentCommands()))
            {
                return;
            }

            // Non-attribute objects are ignored; for an attribute, UpdatedDevice uses the owning
            // block reference's handle, while ResetAttribute uses the attribute's own handle.
            if (args.DBObject is AttributeReference attributeReference)
            {
                // Only editable tags raise UpdatedDevice with the new value; read-only tags skip
                // straight to ResetAttribute.
                if (!attributeReference.Tag.IsReadOnlyAtrribute())
                {
                    UpdatedDevice?.Invoke(this, new AttributesEventArgs
                    {
                        ObjectId = args.DBObject.OwnerId.Handle.Value,
                        AttributeName = attributeReference.Tag,
                        AttributeValue = attributeReference.TextString
                    });
                }

                // Raised for every modified attribute reference, read-only or not, carrying the
                // value after the edit.
                ResetValuesForReadOnlyAttributes(attributeReference);
            }
        }

        /// <summary>
        /// Lock-mode changes happen around many commands, so only the exact names in _saveEvents
        /// raise SavedDocument.
        /// </summary>
        private void HandleSaveEvent(object sender, DocumentLockModeChangedEventArgs e)
        {
            if (_saveEvents.Any(c => c == e.GlobalCommandName))
            {
                SavedDocument?.Invoke(this, new DocumentEventArgs
                {
                    Document = e.Document.GetHashCode().ToString(),
                    FilePath = GetDocumentFilePath(e.Document)
                });
            }
        }

        /// <summary>
        /// Sends the read-only attribute's handle, tag and current text; other objects and editable
        /// tags raise nothing.
        /// </summary>
        private void SaveValuesForReadOnlyAttributes(ADbObject dBObject)
        {
            if (dBObject is AttributeReference attributeReference)
            {
                if (attributeReference.Tag.IsReadOnlyAtrribute())
                {
                    ModifyAttribute?.Invoke(this, new AttributesEventArgs
                    {
                        ObjectId = attributeReference.ObjectId.Handle.Value,
                        AttributeName = attributeReference.Tag,
                        AttributeValue = attributeReference.TextString
                    });
                }
            }
        }

        private void ResetValuesForReadOnlyAttributes(AttributeReference attributeReference)
        {
            ResetAttribute?.Invoke(this, new AttributesEventArgs
            {
                ObjectId = attributeReference.ObjectId.Handle.Value,
                AttributeName = attributeReference.Tag,
                AttributeValue = attributeReference.TextString
            });
        }

        /// <summary>
        /// Swaps the drawing's extension for ifc, so a drawing named plan.dwg reports plan.ifc; a
        /// name with no extension gets .ifc appended.
        /// </summary>
        private static string GetDocumentFilePath(Document document)
        {
            return Path.ChangeExtension(document.Database.Filename, IfcExtension);
        }
    }
}
