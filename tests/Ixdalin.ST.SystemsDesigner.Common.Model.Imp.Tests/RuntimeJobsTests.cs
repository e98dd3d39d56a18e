using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests
{
    /// <summary>
    /// The model runtime as the desktop app and the API join it: Foundation.Imp, PIM.Imp and
    /// Model.Imp modules (with Common.UI's clipboard and Output.UI's BOM export columns), the product data from the data storage, one
    /// lifetime scope per project.
    /// </summary>
    public sealed class RuntimeJobsTests : System.IDisposable
    {
        private readonly IContainer _container;
        private readonly ILifetimeScope _scope;

        public RuntimeJobsTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new PIM.Imp.Module());
            builder.RegisterModule(new Model.Imp.Module());
            builder.RegisterModule(new Projects.Imp.Module());
            builder.RegisterModule(new Output.UI.Module());
            builder.RegisterType<Common.UI.ClipboardService>().As<IClipboardService>().InstancePerLifetimeScope();
            builder.RegisterType<ScriptedUser>().AsSelf().As<Projects.IUserInteractionService>().SingleInstance();
            builder.RegisterType<NoPopups>().As<IPopupModelProvider>();
            builder.RegisterType<NoDrawing>().As<IDrawingModel>().As<IDrawingViewExporter>();
            builder.RegisterType<NoDrawing>().As<IDrawingTemplate>().WithMetadata<OrderedMetadata>(m => m.For(t => t.Order, 1));
            builder.RegisterType<DefaultProductSelectors>().As<IProductSelectorsFactory>();
            _container = builder.Build();

            // the product data comes from the data storage package, as installed
            var storage = _container.Resolve<IDataStorage>();
            storage.Reset();
            var streamSerializer = _container.Resolve<IStreamSerializer>();
            using (var stream = storage["Model.json"])
            {
                streamSerializer.Serialize(stream, ProductDataSet.Model(), false);
            }

            using (var stream = storage["PIM/PimModel.json"])
            {
                streamSerializer.Serialize(stream, ProductDataSet.CatalogueItems(_container.Resolve<ISerializer>()).ToList(), false);
            }

            _scope = _container.BeginLifetimeScope();
            var context = _scope.Resolve<IRuntimeContext>();
            var root = _scope.Resolve<IRuntimeModelSerializer>().Load(new Storage { Nodes = new[] { new NodeStorage { NodeId = 1, ProductId = ProductDataSet.ProjectId, Count = 1 } } }, context);
            _scope.Resolve<IRuntime>().InitializeRoot(root).Dispose();
        }

        private IRuntime Runtime => _scope.Resolve<IRuntime>();

        public void Dispose()
        {
            _scope.Dispose();
            _container.Dispose();
        }

        [Fact]
        public void CreatedNodesAreConnectedAndUndoRedoTakesThemAwayAndBack()
        {
            var panel = AddPanelWithDetector();
            var undoRedo = _scope.Resolve<IUndoRedoManager>();

            Assert.True(undoRedo.CanUndo);
            Assert.True(undoRedo.IsDirty);
            Assert.Single(Runtime.Root.Connections[ProductDataSet.PanelsInterfaceId].Nodes);

            undoRedo.Undo();
            Assert.Empty(Runtime.Root.Connections[ProductDataSet.PanelsInterfaceId].Nodes);
            Assert.True(undoRedo.CanRedo);

            undoRedo.Redo();
            Assert.Same(panel, Runtime.Root.Connections[ProductDataSet.PanelsInterfaceId].Nodes.Single());
            Assert.Single(panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes);
        }

        [Fact]
        public void TheTreeViewListsExpandedNodesAndTheModelCheckFindsNoFault()
        {
            var panel = AddPanelWithDetector();
            var tree = _scope.Resolve<ITreeViewService>();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();

            Assert.Equal(new[] { Runtime.Root, panel, detector }, tree.Items.ToArray());
            Assert.Empty(_scope.Resolve<IConsistencyChecker>().CheckRules());
        }

        [Fact]
        public void AStoredModelReloadsWithItsNodes()
        {
            AddPanelWithDetector();
            var serializer = _scope.Resolve<IRuntimeModelSerializer>();
            using (var stream = new MemoryStream())
            {
                serializer.Save(stream, _scope.Resolve<IRuntimeContext>(), Runtime.Root);
                stream.Position = 0;
                var storage = serializer.Load(stream);

                Assert.Equal(
                    new[] { ProductDataSet.ProjectId, ProductDataSet.PanelId, ProductDataSet.OpticalDetectorId },
                    storage.Nodes.Select(n => n.ProductId).OrderBy(id => id).ToArray());

                var reloaded = serializer.Load(storage, _scope.Resolve<IRuntimeContext>());
                var panel = reloaded.Connections[ProductDataSet.PanelsInterfaceId].Nodes.Single();
                Assert.Equal(ProductDataSet.OpticalDetectorId, panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single().ProductInfo.Id);
            }
        }

        [Fact]
        public void ChoosingAnotherTaxonomyValueReplacesTheProduct()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();

            Assert.Equal("Optical", detector.PropertyBag.GetProperty("Type"));
            detector.PropertyBag.SetProperty("Type", "Heat");

            var replaced = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();
            Assert.Equal(ProductDataSet.HeatDetectorId, replaced.ProductInfo.Id);

            _scope.Resolve<IUndoRedoManager>().Undo();
            Assert.Equal(ProductDataSet.OpticalDetectorId, panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single().ProductInfo.Id);
        }

        [Fact]
        public void AModelErrorReachesTheNodeOnCommitAndLeavesItOnUndo()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();
            var errors = _scope.Resolve<IModelErrorRegister>();

            Runtime.DoTransaction((helper, context) => errors.Register(detector, null, "LoopCheck", "Loop too long"), "Check");

            Assert.Equal("Loop too long", detector.Errors.ErrorsList.Single().Message);
            Assert.True(Runtime.HasErrors);

            _scope.Resolve<IUndoRedoManager>().Undo();
            Assert.Empty(detector.Errors.ErrorsList);
        }

        [Fact]
        public void TheSelectorEditsASelectedNodeAndAddsANewOneBelowAnInterface()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();
            var selection = _scope.Resolve<ISelectionManager>();
            var selector = _scope.Resolve<ISelector>();

            selection.SetSelected(detector);
            Assert.Equal(SelectorState.Edit, selector.State);
            Assert.Same(detector, selector.SelectedNode);
            Assert.NotNull(selector.NodeInfo);

            selection.SetSelected(panel, "Detectors");
            Assert.Equal(SelectorState.Add, selector.State);
            var added = selector.SelectedNode;
            Assert.False(added.IsRooted);
            // a half-added product keeps the project from being saved
            Assert.False(_scope.Resolve<IStartTransactionHandler>().CanStartTransaction("Save"));

            selector.AddCurrent();
            Assert.Equal(2, panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Count);
            Assert.True(added.IsRooted);
            Assert.Equal(SelectorState.Edit, selector.State);
            Assert.True(_scope.Resolve<IStartTransactionHandler>().CanStartTransaction("Save"));
        }

        [Fact]
        public void TheBomListsTheAddedProducts()
        {
            AddPanelWithDetector();
            var bom = _scope.Resolve<IBomService>();

            Assert.Contains(bom.Bom, entry => entry.Node.ProductInfo.Id == ProductDataSet.OpticalDetectorId);
            Assert.Contains(bom.Bom, entry => entry.Node.ProductInfo.Id == ProductDataSet.PanelId);
        }

        [Fact]
        public void TheBomExportColumnsTakeTheEntrysValues()
        {
            AddPanelWithDetector();
            var entry = _scope.Resolve<IBomService>().Bom.Single(e => e.Node.ProductInfo.Id == ProductDataSet.OpticalDetectorId);
            var columns = _scope.Resolve<Output.ItemPropertiesHandler<BomEntry>>();

            Assert.Equal(entry.Node.ProductInfo.Ctn, columns.GetPropertyValue("[CTN_Values]", entry, "en"));
            Assert.Equal(entry.DisplayNameProvider.GetDisplayName("en"), columns.GetPropertyValue("[ProductDescription_Values]", entry, "en"));
            Assert.Equal(entry.Quantity, columns.GetPropertyValue("[Quantity_Values]", entry, "en"));
            Assert.Equal("--", columns.GetPropertyValue("[BimFileUrl_Values]", entry, "en"));
            Assert.Equal(string.Empty, columns.GetPropertyValue("[SAPNumber_Values]", entry, "en"));
        }

        [Fact]
        public void EveryBomTemplateTakesTheAddedDetector()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();
            var templates = _scope.Resolve<IEnumerable<IBomTemplate>>().ToList();

            Assert.Equal(
                new[] { "BomTemplateName", "BomDetailedTemplateName", "BomTenderTemplateName", "TenderTextTemplateName", "BomDocumentsTemplateName" }.OrderBy(id => id),
                templates.Select(t => t.Id).OrderBy(id => id));
            Assert.All(templates, template => Assert.True(template.Filter(detector), template.Id));
            Assert.All(templates, template => Assert.False(template.Filter(Runtime.Root), template.Id));
        }

        [Fact]
        public void ANewChangeAfterUndoDropsTheRedoStep()
        {
            AddPanelWithDetector();
            var undoRedo = _scope.Resolve<IUndoRedoManager>();
            undoRedo.Undo();

            AddPanelWithDetector();

            Assert.False(undoRedo.CanRedo);
            Assert.Single(undoRedo.UndoStack);
        }

        [Fact]
        public void TheModelCheckFindsANodeBelowTwoParents()
        {
            var first = AddPanelWithDetector();
            var second = AddPanelWithDetector();
            var detector = first.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();

            // a damaged model, as a broken project file would give it: the detector also hangs below the second panel
            second.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Add(detector);

            Assert.Single(_scope.Resolve<IConsistencyChecker>().CheckRules());
        }

        [Fact]
        public void TheProjectCountryIsOneValueForTheWholeProject()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();

            detector.PropertyBag.SetProperty("ProjectCountry", "Germany");

            Assert.Equal("Germany", Runtime.Root.PropertyBag.GetProperty("ProjectCountry"));
            Assert.Equal("Germany", panel.PropertyBag.GetProperty("ProjectCountry"));
            _scope.Resolve<IUndoRedoManager>().Undo();
            Assert.NotEqual("Germany", Runtime.Root.PropertyBag.GetProperty("ProjectCountry"));
        }

        [Fact]
        public void PropertyDependentProductsFollowTheHostsValues()
        {
            var panel = AddPanelWithDetector();
            var detectors = panel.ProductInfo.Interfaces[ProductDataSet.DetectorsInterfaceId];
            var handler = _scope.Resolve<IPropertyDependentHandler>();

            handler.GetPossibleProducts(panel, detectors, out var before, null, true);
            panel.PropertyBag.SetProperty("ProjectCountry", "Germany");
            handler.GetPossibleProducts(panel, detectors, out var after, null, true);

            Assert.Equal(new[] { ProductDataSet.OpticalDetectorId }, before.Select(p => p.Id).ToArray());
            Assert.Equal(new[] { ProductDataSet.OpticalDetectorId, ProductDataSet.HeatDetectorId }, after.Select(p => p.Id).OrderBy(id => id).ToArray());
        }

        [Fact]
        public void TheDataProjectionShowsARowPerNodeAndFollowsUndo()
        {
            var panel = AddPanelWithDetector();
            var detector = panel.Connections[ProductDataSet.DetectorsInterfaceId].Nodes.Single();
            var projection = _scope.Resolve<IDataProjectionService>();
            projection.CurrentTemplate = projection.Templates.Single();
            projection.ExpandAll(true);

            Assert.Equal(new[] { panel, detector }, projection.List.OfType<ProjectionNode>().Select(r => r.Node).OrderBy(n => n.DebugId).ToArray());

            _scope.Resolve<IUndoRedoManager>().Undo();
            Assert.Empty(projection.List.OfType<ProjectionNode>());
        }

        [Fact]
        public void ACopiedPanelIsPastedAsNewNodesWithItsDetectors()
        {
            var panel = AddPanelWithDetector();
            var context = _scope.Resolve<IRuntimeContext>();
            var clipboard = context.ClipboardService;
            Assert.False(clipboard.Contains("Panels"));
            Assert.Null(clipboard.GetData(context));

            clipboard.SetData(panel);
            var copy = clipboard.GetData(context);

            Assert.True(clipboard.Contains("Panels"));
            Assert.False(clipboard.Contains("Detectors"));
            Assert.NotSame(panel, copy);
            Assert.Equal(ProductDataSet.PanelId, copy.ProductInfo.Id);
            Assert.Equal(ProductDataSet.OpticalDetectorId, copy["Detectors"].Single().ProductInfo.Id);
            Assert.NotSame(panel["Detectors"].Single(), copy["Detectors"].Single());
        }

        [Fact]
        public void AScopeTakingItsBomCategoryFromItsParentKeepsItsOwn()
        {
            var panel = AddPanelWithDetector();

            Assert.Equal("Detector", _scope.Resolve<IProductNameHander>().GetCategoryName(panel));
        }

        private Node AddPanelWithDetector()
        {
            var helper = _scope.Resolve<IModelHelper>();
            var panelsInterface = Runtime.Root.ProductInfo.Interfaces[ProductDataSet.PanelsInterfaceId];
            Node panel = null;
            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    panel = runtimeHelper.CreateNewAndConnect(helper.GetProductById(ProductDataSet.PanelId), 1, panelsInterface, Runtime.Root, context);
                    runtimeHelper.CreateNewAndConnect(helper.GetProductById(ProductDataSet.OpticalDetectorId), 1, panel.ProductInfo.Interfaces[ProductDataSet.DetectorsInterfaceId], panel, context);
                },
                "AddPanel");
            return panel;
        }
    }
}
