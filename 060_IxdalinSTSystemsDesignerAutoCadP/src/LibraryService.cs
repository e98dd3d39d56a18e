/*
 * Builds and maintains AutoCAD block definitions that carry product data from a gateway service.
 * CreateBlocks asks for a language and product ids, downloads each product's DWG, clones its
 * blocks into the active drawing and renames and tags the block record named by st4BlockName.
 * Along the way it records outcomes in _results, which are written to the log at the end.
 * GetAllBlocksFromSsdLibrary reads a library DWG from the plugin data folder and lists its blocks
 * that have a ProductId attribute. EnrichBlockWithSsdAttributes removes the product attributes
 * from a drawing block's definition and its references and, when asked, writes the current
 * product's attributes back, committing only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    /// <summary>
    /// Depends on four injected services; its only mutable state is _results, which CreateBlocks
    /// replaces with a new list on each run.
    /// </summary>
    public class LibraryService : ILibraryService
    {
        /// <summary>
        /// Stored in the drawing's custom properties by CreateBlocks, together with the chosen
        /// language.
        /// </summary>
        private const string LibraryVersion = "1.5";
        private readonly IGatewayService _gatewayService;
        private readonly ILogService _logService;
        private readonly IAutoCadService _autoCadService;
        private readonly ILayerService _layerService;
        /// <summary>
        /// Name of the block record that ConfigureNewBlocks looks for after a product file was
        /// cloned in; it is renamed and given attributes only when present.
        /// </summary>
        private const string st4BlockName = "block 2";
        /// <summary>
        /// DoTryCatch and TryCatchFails append to this list, so they rely on CreateBlocks having
        /// created it first.
        /// </summary>
        private List<CreateBlocksResult> _results;
        /// <summary>
        /// Custom property keys under which CreateBlocks stores the library version and the
        /// language.
        /// </summary>
        private const string DefaultLibraryVersionKey = "DEFAULTLIBRARYSSDVERSION";
        private const string DefaultLibraryLanguageKey = "DEFAULTLIBRARYSSDLANGUAGE";

        public string SsdLibraryPath
        {
            get
            {
                // The gateway language forms the file name, e.g. a language of en yields
                // DefaultLibrarySSD_en.dwg.
                string fileName = String.Format("DefaultLibrarySSD_{0}.dwg",
                    _gatewayService.GetLanguage(), StringComparison.OrdinalIgnoreCase);
                // Resolved under the roaming application data folder, so the path differs per
                // Windows user.
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string path = @"Autodesk\ApplicationPlugins\SSDPlugin.bundle\Contents\Data";

                return Path.Combine(appData, path, fileName);
            }
        }

        public LibraryService(ILogService logService,
            IGatewayService gatewayService,
            IAutoCadService autoCadService,
            ILayerService layerService)
        {
            _logService = logService;
            _gatewayService = gatewayService;
            _autoCadService = autoCadService;
            _layerService = layerService;
        }

        /// <summary>
        /// Runs the interactive import: a language prompt, an id prompt inside GetSsdProducts, one
        /// product query, then a download, clone and configure pass per product.
        /// </summary>
        public void CreateBlocks()
        {
            _results = new List<CreateBlocksResult>();

            string userLanguage = _autoCadService.GetString("Provide language for products data (or hit [ENTER] to SSD language): ");
            // An empty answer or the literal text ENTER falls back to the gateway language.
            string language = string.IsNullOrEmpty(userLanguage) || userLanguage == "ENTER"
                      ? _gatewayService.GetLanguage() : userLanguage;

            IEnumerable<SsdProduct> products = GetSsdProducts(language);

            // GetSsdProducts returns null on malformed id input and an empty sequence when nothing
            // matches; both end here before any property is written.
            if (products == null || !products.Any())
            {
                WriteNewLine("Product was not found.");
                return;
            }

            // Version and language are stored before any download starts, so they are set even if
            // every product later fails.
            _autoCadService.WriteCustomProperty(DefaultLibraryVersionKey, LibraryVersion);
            _autoCadService.WriteCustomProperty(DefaultLibraryLanguageKey, language);
            WriteNewLine(String.Format("Starting download of {0} products. AutoCAD might freeze while the action is concluded!", products.Count()));

            foreach (var product in products)
            {
                // Products without a download address are recorded and skipped.
                if (product.CadResourceUrl == null)
                {
                    _results.Add(new CreateBlocksResult(product.Id, product.Ctn, "No CadResourceUrl"));
                }
                else
                {
                    _logService.Info("Downloading dwg for " + product.Ctn + "\n");
                    string dwgFilePath = "";

                    // The web client is disposed when this block ends, before the file is
                    // processed, and also when continue leaves the iteration early.
                    using (var client = new WebClientService())
                    {
                        var downloadService = new DownloadService(client);

                        // DoTryCatch turns a download exception into an error result and a null
                        // path; an empty path without an exception is only logged and adds no
                        // result.
                        dwgFilePath = DoTryCatch(() =>
                        {
                            return downloadService.DownloadFile(product.CadResourceUrl);
                        }, product);

                        if (String.IsNullOrEmpty(dwgFilePath))
                        {
                            _logService.Error(string.Format("Product id {0} with CTN {1} and url {2} failed to download",
                                product.Id, product.Ctn, product.CadResourceUrl));
                            continue;
                        }
                    }

                    // ProcessFile returns null when one of its guarded steps failed; that null is
                    // still added, while the error entry itself was recorded by the helper.
                    CreateBlocksResult result = ProcessFile(product, dwgFilePath);
                    _results.Add(result);
                }
            }

            WriteNewLine("Finished");

            // Each result prints through CreateBlocksResult.ToString, one per line.
            _logService.Info(String.Join("\n", _results));
        }

        /// <summary>
        /// Reads SsdLibraryPath into a side database, leaving the active drawing untouched, and
        /// returns the blocks that have a ProductId attribute definition, sorted by name.
        /// </summary>
        public List<BlockModel> GetAllBlocksFromSsdLibrary()
        {
            List<BlockModel> blocks = new List<BlockModel>();

            // No default drawing is built and no document is attached; the file contents are read
            // in by OpenExternalDwgFile.
            using (Database probingDb = new Database(false, true))
            {
                _autoCadService.OpenExternalDwgFile(probingDb, SsdLibraryPath);

                using (Transaction transaction = probingDb.TransactionManager.StartTransaction())
                {
                    BlockTable blockTable = transaction.GetObject(probingDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                    foreach (ObjectId blockId in blockTable)
                    {
                        using (BlockTableRecord blockRecord = transaction.GetObject(blockId, OpenMode.ForRead) as BlockTableRecord)
                        {
                            // SingleOrDefault throws if a block has more than one ProductId
                            // definition; blocks with none are left out of the list.
                            AttributeDefinition productIdAttributeDefinition = blockRecord.GetAttributeDefinitions()
                                .SingleOrDefault(c => c.Tag == BlockAttributes.ProductId);

                            if (productIdAttributeDefinition != null)
                            {
                                // A ProductId text that does not parse leaves productId at 0, and
                                // the block is still listed.
                                int.TryParse(productIdAttributeDefinition.TextString, out int productId);

                                // The handle value is stored rather than the ObjectId, which is
                                // only valid while this side database is open.
                                blocks.Add(new BlockModel()
                                {
                                    ObjectId = blockRecord.ObjectId.Handle.Value,
                                    Name = blockRecord.Name,
                                    ProductId = productId
                                });
                            }
                        }
                    }
                }
            }

            return blocks.OrderBy(p => p.Name).ToList();
        }

        /// <summary>
        /// Replaces the product attributes on documentBlock's definition and all its references
        /// with those of the gateway product whose id is ssdBlock.ProductId; with isUpdate false
        /// the old attributes are only removed. Returns true only when the transaction was
        /// committed.
        /// </summary>
        public bool EnrichBlockWithSsdAttributes(BlockModel documentBlock, BlockModel ssdBlock, bool isUpdate)
        {
            try
            {
                bool updated = false;
                bool referencesUpdated = false;
                var db = _autoCadService.Database;
                {
                    // Changing the active drawing from here needs the document lock; the layer is
                    // ensured first so new attributes can be placed on it.
                    using (_autoCadService.ActiveDocument.LockDocument())
                    {
                    if (!_layerService.LayerExists(_layerService.SsdFireProject))
                    {
                        _layerService.CreateLayer(_layerService.SsdFireProject);
                    }
                    using (var transaction = db.TransactionManager.StartTransaction())
                    {
                        transaction.GetObject(db.BlockTableId, OpenMode.ForRead);

                        // documentBlock.ObjectId holds a handle value, turned back into an
                        // ObjectId of the active database.
                        ObjectId blockId = CadExtensions.GetObjectIdFromDb(db, documentBlock.ObjectId);
                        // Looked up without a language argument; product is null when no id
                        // matches, and only the isUpdate path reads its members.
                        SsdProduct product = _gatewayService.GetProducts().FirstOrDefault(p => p.Id == ssdBlock.ProductId);

                        using (BlockTableRecord blockTableRecord = transaction.GetObject(blockId, OpenMode.ForWrite) as BlockTableRecord)
                        {
                            // If the handle resolves to a record with another name, nothing
                            // changes and false is returned.
                            if (blockTableRecord.Name == documentBlock.Name)
                            {
                                updated = UpdateAttributesBlockDefinition(blockTableRecord, product, isUpdate);
                                referencesUpdated = UpdateBlockReferences(blockTableRecord, transaction, product, isUpdate);
                            }
                        }

                        // Disposing an uncommitted transaction aborts it, so a call that changed
                        // nothing leaves the drawing as it was.
                        if (updated || referencesUpdated)
                        {
                            transaction.Commit();
                            return true;
                        }
                    }
                    }
                }
                return false;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception acadException)
            {
                _logService.Error(acadException, acadException.Message);

                // Only the locked-layer case is wrapped in CadException so callers can tell it
                // apart; every other AutoCAD error is rethrown unchanged.
                if (acadException.ErrorStatus == Autodesk.AutoCAD.Runtime.ErrorStatus.OnLockedLayer)
                {
                    throw new CadException(CadErrorStatus.OnLockedLayer, acadException.Message, acadException);
                }

                throw;
            }
        }

        /// <summary>
        /// Collects every reference to the block definition and rewrites the attributes on each.
        /// References to a dynamic block point at its anonymous records, so their ids are gathered
        /// from each anonymous record instead of from the definition itself.
        /// </summary>
        private bool UpdateBlockReferences(BlockTableRecord blockTableRecord, Transaction transaction, SsdProduct product, bool isUpdate)
        {
            bool updated = false;

            ObjectIdCollection references = new ObjectIdCollection();
            ObjectIdCollection anonymousBlockIds = blockTableRecord.GetAnonymousBlockIds();

            if (blockTableRecord.IsDynamicBlock && anonymousBlockIds.Count > 0)
            {
                foreach (ObjectId id in anonymousBlockIds)
                {
                    BlockTableRecord dynamicBlockTableRecord = transaction.GetObject(id, OpenMode.ForRead) as BlockTableRecord;

                    foreach (ObjectId blockId in dynamicBlockTableRecord.GetBlockReferenceIds(true, true))
                    {
                        references.Add(blockId);
                    }
                }
            }
            else
            {
                // directOnly false also includes references nested inside other blocks.
                references = blockTableRecord.GetBlockReferenceIds(false, false);
            }

            // The flag is reassigned per reference, so the returned value is the one from the last
            // reference, and false when there are none.
            foreach (ObjectId referenceId in references)
            {
                if (transaction.GetObject(referenceId, OpenMode.ForWrite) is BlockReference blockReference)
                {
                    updated = UpdateAttributesBlockReference(transaction, blockReference, product, isUpdate);
                }
            }
            return updated;
        }

        /// <summary>
        /// Erases and optionally recreates the attribute definitions on the block record; returns
        /// true when either step ran.
        /// </summary>
        private bool UpdateAttributesBlockDefinition(BlockTableRecord blockTableRecord, SsdProduct product, bool isUpdate)
        {
            bool updated = false;
            // Fetched from the gateway on each call to find the product whose attributes are being
            // removed.
            IEnumerable<SsdProduct> products = _gatewayService.GetProducts();
            AttributeDefinition productIdAttributeDefinition = blockTableRecord.GetAttributeDefinitions()
              .SingleOrDefault(c => c.Tag == BlockAttributes.ProductId);

            // Old attributes are removed only when the existing ProductId parses as an integer;
            // their Description count comes from the old product's taxonomies, or from the
            // block's own Description tags when the old product is gone.
            if (productIdAttributeDefinition != null && int.TryParse(productIdAttributeDefinition.TextString, out int oldProductId))
            {
                SsdProduct oldProduct = products.FirstOrDefault(p => p.Id == oldProductId);

                // oldProduct is null when the old id is no longer offered by the gateway, and
                // DeleteAllAttributeDefinition then counts the Description tags instead.
                DeleteAllAttributeDefinition(blockTableRecord, oldProduct);

                updated = true;
            }

            // With isUpdate the new product's definitions are appended after the old ones were
            // erased.
            if (isUpdate)
            {
                CreateAllAttributes(blockTableRecord, product);
                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// Same steps as UpdateAttributesBlockDefinition, applied to one reference's attribute
        /// collection; called once per reference.
        /// </summary>
        private bool UpdateAttributesBlockReference(Transaction transaction, BlockReference blockReference, SsdProduct product, bool isUpdate)
        {
            bool updated = false;
            IEnumerable<SsdProduct> products = _gatewayService.GetProducts();
            AttributeReference productIdAttribute = blockReference.GetAttributeReferences()
              .SingleOrDefault(c => c.Tag == BlockAttributes.ProductId);

            // A reference with no ProductId or a non-numeric one skips the deletion but still gets
            // new attributes when isUpdate is true.
            if (productIdAttribute != null && int.TryParse(productIdAttribute.TextString, out int oldProductId))
            {
                SsdProduct oldProduct = products.FirstOrDefault(p => p.Id == oldProductId);

                DeleteAllAttributeReferences(blockReference, oldProduct);

                updated = true;
            }

            if (isUpdate)
            {

                CreateAllAttributeReferences(transaction, blockReference, product);

                updated = true;
            }

            return updated;
        }

        /// <summary>
        /// Prompts for product ids and fetches the products for the language. Returns null on
        /// malformed input, all products on an empty answer or ENTER, and otherwise only the
        /// products whose Id is listed; ids with no match are dropped without notice.
        /// </summary>
        private IEnumerable<SsdProduct> GetSsdProducts(string language)
        {
            int[] ids = new int[] { };
            string userInput = _autoCadService.GetString("Provide the products' ids or hit [ENTER] to create all of them");

            if (string.IsNullOrEmpty(userInput) || userInput == "ENTER")
            {
                _autoCadService.WriteMessage("Creating blocks for all products...\n\n");
            }
            else
            {
                // Digits and commas only, so spaces, signs and letters are rejected; 12,34 gives
                // ids 12 and 34, while a lone comma passes, yields no ids and so selects all
                // products.
                if (Regex.IsMatch(userInput, "^[,0-9]+$"))
                {
                    // Empty entries such as "1,,2" or a leading comma are skipped; values above
                    // int.MaxValue still throw here.
                    ids = userInput.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => Int32.Parse(c)).ToArray();
                }
                else
                {
                    WriteNewLine("The accepted format is positive integers separated by commas without spaces.\n" +
                    "Example of valid format: 12,34,56,78\n" +
                    "Please try again.\n");
                    return null;
                }

            }

            WriteNewLine("Retrieving products from api");

            IEnumerable<SsdProduct> products = _gatewayService.GetProducts(language);

            if (ids.Any())
            {
                // Where is deferred, so the filter runs each time the caller enumerates the
                // result.
                products = products.Where(p => ids.Contains(p.Id));
            }

            return products;
        }

        /// <summary>
        /// Reads the downloaded DWG into a side database, clones its blocks into the active drawing
        /// and configures them. Each step runs under a helper that logs the failure and records an
        /// error result, and the method returns null on the first one; the success result comes
        /// only when all steps pass.
        /// </summary>
        private CreateBlocksResult ProcessFile(SsdProduct product, string filePath)
        {
            Database sourceDb;

            using (sourceDb = new Database(false, true))
            {
                _logService.Info("Attempt to open file " + Path.GetFileName(filePath));
                // The file is opened shared for reading, with code page conversion allowed and an
                // empty password.
                if (TryCatchFails(() => { sourceDb.ReadDwgFile(filePath, FileShare.Read, true, ""); }, product)) { return null; }

                _logService.Info("Attempt to retrieve blocks");
                var data = DoTryCatch(() =>
                {
                    return _autoCadService.GetBlocksFromDb(sourceDb);
                }, product);

                // A null tuple means GetBlocksFromDb threw; a null id collection inside it is only
                // logged, without adding a result.
                if (data == null) { return null; }
                (ObjectIdCollection blockIds, Point3d middlePoint) = data;
                if (blockIds == null)
                {
                    string message = string.Format("Not possible to retrieve all information from id {0} with CTN {1} from file {2}",
                        product.Id, product.Ctn, Path.GetFileName(filePath));
                    _logService.Error(message);
                    return null;
                }

                IdMapping mapping = new IdMapping();

                _logService.Info("Attempt to clone blocks");
                if (TryCatchFails(() =>
                {
                    // DuplicateRecordCloning.Replace overwrites records in the active drawing that
                    // share a name with a cloned block.
                    sourceDb.WblockCloneObjects(blockIds, _autoCadService.Database.BlockTableId, mapping, DuplicateRecordCloning.Replace, false);
                }, product))
                { return null; }

                _logService.Info("Attempt to configure new blocks");
                // middlePoint from GetBlocksFromDb becomes the configured block's base point.
                if (TryCatchFails(() => { ConfigureNewBlocks(product, middlePoint); }, product)) { return null; }
            }

            return new CreateBlocksResult(product.Id, product.Ctn, "Success");
        }

        /// <summary>
        /// Erases the product attributes from one reference; tags that are absent are passed over
        /// by DeleteAttributeReference.
        /// </summary>
        private void DeleteAllAttributeReferences(BlockReference blockReference, SsdProduct oldProduct)
        {
            // Description tags are numbered from 1, one per taxonomy of the old product, e.g.
            // three taxonomies remove Description1 to Description3; without the old product, one
            // per Description tag the reference has.
            int descriptions = oldProduct?.Taxonomies.Count() ?? blockReference.GetAttributeReferences().Count(c => c.Tag.StartsWith(BlockAttributes.Description));
            for (int i = 1; i <= descriptions; i++)
            {
                DeleteAttributeReference(blockReference, BlockAttributes.Description + i);
            }

            // The fixed tags are removed whatever the Description count was.
            DeleteAttributeReference(blockReference, BlockAttributes.ProductId);
            DeleteAttributeReference(blockReference, BlockAttributes.Product);
            DeleteAttributeReference(blockReference, BlockAttributes.OrderingNumber);
            DeleteAttributeReference(blockReference, BlockAttributes.Panel);
            DeleteAttributeReference(blockReference, BlockAttributes.Loop);
            DeleteAttributeReference(blockReference, BlockAttributes.Element);
        }

        /// <summary>
        /// Definition-level twin of DeleteAllAttributeReferences, counting Description tags by the
        /// same rule.
        /// </summary>
        private void DeleteAllAttributeDefinition(BlockTableRecord blockTableRecord, SsdProduct oldProduct)
        {
            int descriptions = oldProduct?.Taxonomies.Count() ?? blockTableRecord.GetAttributeDefinitions().Count(c => c.Tag.StartsWith(BlockAttributes.Description));
            for (int i = 1; i <= descriptions; i++)
            {
                DeleteAttributeDefinition(blockTableRecord, BlockAttributes.Description + i);
            }

            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.ProductId);
            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.Product);
            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.OrderingNumber);
            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.Panel);
            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.Loop);
            DeleteAttributeDefinition(blockTableRecord, BlockAttributes.Element);
        }

        /// <summary>
        /// Appends attribute references that mirror the tags of CreateAllAttributes: Description
        /// tags from the taxonomies, then product id, CTN, ordering number and three blank tags.
        /// </summary>
        private void CreateAllAttributeReferences(Transaction transaction, BlockReference blockReference, SsdProduct product)
        {
            foreach (var (taxonomy, i) in product.Taxonomies.Select((taxonomy, iteration) => (taxonomy, iteration)))
            {
                // iteration starts at 0, so the first taxonomy becomes Description1.
                CreateAttributeReference(transaction, blockReference, BlockAttributes.Description + (i + 1), taxonomy.ValueDisplay);
            }

            CreateAttributeReference(transaction, blockReference, BlockAttributes.ProductId, product.Id.ToString());
            CreateAttributeReference(transaction, blockReference, BlockAttributes.Product, product.Ctn);
            CreateAttributeReference(transaction, blockReference, BlockAttributes.OrderingNumber, product.SapNumber);
            // Panel, Loop and Element start blank here, whereas the definitions leave their text
            // unset.
            CreateAttributeReference(transaction, blockReference, BlockAttributes.Panel, string.Empty);
            CreateAttributeReference(transaction, blockReference, BlockAttributes.Loop, string.Empty);
            CreateAttributeReference(transaction, blockReference, BlockAttributes.Element, string.Empty);
        }

        /// <summary>
        /// SingleOrDefault throws if the reference holds two attributes with the same tag.
        /// </summary>
        private void DeleteAttributeReference(BlockReference blockReference, string tag)
        {
            AttributeReference attribute = blockReference.GetAttributeReferences()
                .SingleOrDefault(c => c.Tag == tag);

            if (attribute != null)
            {
                // The attribute may be open for read only, so it is upgraded before Erase.
                attribute.UpgradeOpen();
                attribute.Erase(true);
            }
        }

        private void DeleteAttributeDefinition(BlockTableRecord blockTableRecord, string tag)
        {
            // Same lookup and erase as DeleteAttributeReference, on the record's attribute
            // definitions.
            AttributeDefinition attribute = blockTableRecord.GetAttributeDefinitions()
                .SingleOrDefault(c => c.Tag == tag);

            if (attribute != null)
            {
                attribute.UpgradeOpen();
                attribute.Erase(true);
            }
        }

        /// <summary>
        /// Builds an attribute reference at the drawing origin with the shared height, rotation and
        /// visibility, not taken from a matching definition. It is appended to the collection
        /// before AddNewlyCreatedDBObject so the transaction owns the new object.
        /// </summary>
        private void CreateAttributeReference(Transaction transaction, BlockReference blockReference, string tag, string value)
        {
            AttributeReference attribute = new AttributeReference
            {
                Position = AttributeDefaultProperties.Position,
                Height = AttributeDefaultProperties.Height,
                Rotation = AttributeDefaultProperties.Rotation,
                Invisible = AttributeDefaultProperties.Invisible,
                Tag = tag,
                TextString = value,
                Layer = _layerService.SsdFireProject
            };

            blockReference.AttributeCollection.AppendAttribute(attribute);
            transaction.AddNewlyCreatedDBObject(attribute, true);
        }

        /// <summary>
        /// Renames and prepares the cloned block named by st4BlockName. Nothing changes when that
        /// block is absent or a block named exactly after the CTN exists; the transaction is
        /// committed either way.
        /// </summary>
        private void ConfigureNewBlocks(SsdProduct product, Point3d middlePoint)
        {
            using (var t = _autoCadService.Database.TransactionManager.StartTransaction())
            {
                if (!_layerService.LayerExists(_layerService.SsdFireProject))
                {
                    _layerService.CreateLayer(_layerService.SsdFireProject);
                }
                BlockTable bt = t.GetObject(_autoCadService.Database.BlockTableId, OpenMode.ForWrite) as BlockTable;

                if (bt.Has(st4BlockName) && !bt.Has(product.Ctn))
                {
                    BlockTableRecord blockTableRecord = t.GetObject(bt[st4BlockName], OpenMode.ForWrite) as BlockTableRecord;
                    // Taxonomies Smoke and Detector with CTN ABC give Smoke Detector - ABC before
                    // forbidden characters are filtered out.
                    string blockName = String.Join(" ", product.Taxonomies.Select(taxonomy => taxonomy.ValueDisplay));

                    blockTableRecord.Name = TextService.FilterForbiddenCharacters(blockName + " - " + product.Ctn);
                    // Uniform scaling and millimetre units are fixed on every configured block.
                    blockTableRecord.BlockScaling = BlockScaling.Uniform;
                    blockTableRecord.Units = UnitsValue.Millimeters;

                    foreach (ObjectId id in blockTableRecord)
                    {
                        Entity entity = (Entity)t.GetObject(id, OpenMode.ForRead);
                        entity.UpgradeOpen();
                        entity.Layer = _layerService.SsdFireProject;

                        // Entities whose colour equals white by ARGB value are switched to
                        // ByBlock, so they take the colour of the inserted reference; other
                        // colours are kept.
                        System.Drawing.Color white = System.Drawing.Color.FromKnownColor(KnownColor.White);

                        if (entity.Color.ColorValue.ToArgb() == white.ToArgb()) { entity.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByBlock, 0); }
                    }

                    // Setting the origin makes middlePoint the insertion base point of the block.
                    blockTableRecord.Origin = middlePoint;

                    CreateAllAttributes(blockTableRecord, product);
                }

                t.Commit();
            }
        }

        /// <summary>
        /// Appends attribute definitions stacked downward in a fixed tag order. The offset is
        /// decremented before each use, so with two taxonomies Description1 sits at y -6.5,
        /// Description2 at -8.5, ProductId at -10.5, and so on down to Element at -20.5.
        /// </summary>
        private void CreateAllAttributes(BlockTableRecord blockTableRecord, SsdProduct product)
        {
            double currentPosition = -4.5;
            int index = 1;
            foreach (var taxonomy in product.Taxonomies)
            {
                CreateAttribute(blockTableRecord, BlockAttributes.Description + (index++), taxonomy.ValueDisplay, currentPosition -= 2);
            }

            CreateAttribute(blockTableRecord, BlockAttributes.ProductId, product.Id.ToString(), currentPosition -= 2);
            CreateAttribute(blockTableRecord, BlockAttributes.Product, product.Ctn, currentPosition -= 2);
            CreateAttribute(blockTableRecord, BlockAttributes.OrderingNumber, product.SapNumber, currentPosition -= 2);
            CreateAttribute(blockTableRecord, BlockAttributes.Panel, null, currentPosition -= 2);
            CreateAttribute(blockTableRecord, BlockAttributes.Loop, null, currentPosition -= 2);
            CreateAttribute(blockTableRecord, BlockAttributes.Element, null, currentPosition -= 2);
        }

        /// <summary>
        /// x is always 0 and only the y offset varies; a null or empty value leaves TextString
        /// unset instead of assigning it.
        /// </summary>
        private void CreateAttribute(BlockTableRecord blockTableRecord, string name, string value, double position)
        {
            using (var attribute = new AttributeDefinition())
            {
                attribute.Justify = AttributeDefaultProperties.Justify;
                attribute.Position = new Point3d(0, position, 0);
                attribute.Verifiable = AttributeDefaultProperties.Verifiable;
                attribute.Tag = name;
                if (!string.IsNullOrEmpty(value)) { attribute.TextString = value; }
                attribute.Layer = _layerService.SsdFireProject;
                attribute.Height = AttributeDefaultProperties.Height;
                attribute.Preset = AttributeDefaultProperties.Preset;
                attribute.Invisible = AttributeDefaultProperties.Invisible;

                // The using disposes the managed wrapper once the entity has been appended to the
                // record.
                blockTableRecord.AppendEntity(attribute);
            }
        }

        /// <summary>
        /// Runs the expression and, on any exception, logs it, records an error result for the
        /// product and returns default(T), which is null for reference types, so callers test for
        /// null.
        /// </summary>
        private T DoTryCatch<T>(Func<T> expression, SsdProduct product)
        {
            try
            {
                return expression();
            }
            catch (System.Exception ex)
            {
                // Formatting the delegate writes its type name, not its body.
                _logService.Error(ex, string.Format("Error on executing expression {0}", expression));
                _results.Add(new CreateBlocksResult(product.Id, product.Ctn, "Error: " + ex.Message));
                return default(T);
            }
        }

        /// <summary>
        /// Returns true when the action threw, after logging and recording an error result, so
        /// callers can return at once.
        /// </summary>
        private bool TryCatchFails(Action expression, SsdProduct product)
        {
            try
            {
                expression();
                return false;
            }
            catch (System.Exception ex)
            {
                _logService.Error(ex, string.Format("Error on executing expression {0}", expression));
                _results.Add(new CreateBlocksResult(product.Id, product.Ctn, "Error: " + ex.Message));
                return true;
            }
        }

        /// <summary>
        /// Writes to the AutoCAD command line on a fresh line and to the log.
        /// </summary>
        private void WriteNewLine(string message)
        {
            _autoCadService.WriteMessage("\n" + message);
            _logService.Info(message);
        }

        /// <summary>
        /// One entry of the run log, holding the product id, its CTN and an outcome message.
        /// </summary>
        private class CreateBlocksResult
        {
            public int Id { get; set; }
            public string Ctn { get; set; }
            public string Message { get; set; }

            public CreateBlocksResult(int id, string ctn, string message)
            {
                Id = id;
                Ctn = ctn;
                Message = message;
            }

            public override string ToString()
            {
                // Id 12, CTN ABC and message Success print as 12;ABC;"Success".
                return string.Format("{0};{1};\"{2}\"", Id, Ctn, Message);
            }
        }

        /// <summary>
        /// Shared attribute settings: invisible, preset so insertion does not prompt for a value,
        /// verifiable, and 1.5 units high.
        /// </summary>
        private static class AttributeDefaultProperties
        {
            public static readonly Point3d Position = new Point3d(0, 0, 0);
            public const double Height = 1.5;
            public const double Rotation = 0;
            public const bool Invisible = true;
            public static readonly AttachmentPoint Justify = AttachmentPoint.BottomAlign;
            public const bool Verifiable = true;
            public const bool Preset = true;
        }
    }
}
