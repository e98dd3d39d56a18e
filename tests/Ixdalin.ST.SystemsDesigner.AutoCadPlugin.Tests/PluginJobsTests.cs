using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autofac;
using Ixdalin.ST.SystemsDesigner.API;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using PluginTexts = Ixdalin.ST.SystemsDesigner.AutoCadPlugin.TextResources.Resources;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Tests
{
    /// <summary>
    /// The plug-in's drawing jobs in the AutoCAD stand-in, with the parts joined as the plug-in's Bootstraper
    /// joins them, less the WPF views and palette (the Bootstraper itself registers the views, which Mono cannot load):
    /// a drawing with three fire blocks, two on Panel 1 / Loop 1 and one unassigned.
    /// </summary>
    public sealed class PluginJobsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "acadjobs-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> _alerts = new List<string>();
        private readonly Autodesk.AutoCAD.ApplicationServices.Document _document;
        private readonly ProjectViewModel _project;
        private readonly SelectPanelAndLoopViewModel _selectPanelAndLoop;
        private readonly DeviceHandlerComponent _deviceHandler;
        private readonly ContextMenuComponent _contextMenu;

        public PluginJobsTests()
        {
            Directory.CreateDirectory(_folder);
            var drawing = Path.Combine(_folder, "Hotel.dwg");
            File.WriteAllLines(drawing, new[] { "BLOCK\tDET-OPT", "ATTDEF\tSSD_ID\t3", "ATTDEF\tSSD_PANEL\t", "ATTDEF\tSSD_LOOP\t", "ATTDEF\tSSD_ELEMENT\t" }
                .Concat(Insert(0, "Panel 1", "Loop 1")).Concat(Insert(10, "Panel 1", "Loop 1")).Concat(Insert(20, "", "")));
            _document = Core.Application.DocumentManager.Add(drawing);
            Core.Application.AlertShown += OnAlert;

            var log = new NoLog();
            var autoCad = new AutoCadService(log);
            var dialogs = new DialogComponent();
            var commands = new AutoCadCommandService(autoCad);
            var blocks = new BlockService(autoCad);
            var palette = new HiddenPalette();
            _project = new ProjectViewModel(blocks, autoCad, new AttributeService(), commands, dialogs, log);
            _selectPanelAndLoop = new SelectPanelAndLoopViewModel(blocks, _project, commands, dialogs, log);
            _deviceHandler = new DeviceHandlerComponent(blocks, _project, NewGateway(), log, dialogs, palette);
            _contextMenu = new ContextMenuComponent(log, dialogs, new ContextMenuService(), _project, _selectPanelAndLoop);
            _deviceHandler.StartWorkspace();
            _contextMenu.CreateContextMenu();
        }

        public void Dispose()
        {
            _contextMenu.RemoveContextMenu();
            _deviceHandler.EndWorkspace();
            Core.Application.DocumentManager.CloseDocument(_document);
            Core.Application.AlertShown -= OnAlert;
            Directory.Delete(_folder, true);
        }

        private void OnAlert(object sender, string message) => _alerts.Add(message);

        private static IEnumerable<string> Insert(int x, string panel, string loop)
            => new[] { $"INSERT\tDET-OPT\t{x}\t0", "ATTRIB\tSSD_ID\t3", "ATTRIB\tSSD_PRODUCT\tDET-OPT", $"ATTRIB\tSSD_PANEL\t{panel}", $"ATTRIB\tSSD_LOOP\t{loop}", "ATTRIB\tSSD_ELEMENT\t" };

        /// <summary>
        /// The plug-in's gateway to the installed Systems Designer: with none registered, the API reads the
        /// product data (Package.dat) from the working folder.
        /// </summary>
        private GatewayService NewGateway()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            using (var container = builder.Build())
            {
                var storage = container.Resolve<IDataStorage>();
                storage.PackageFolder = _folder;
                storage.Reset();
                using (var stream = storage["Model.json"])
                {
                    container.Resolve<IStreamSerializer>().Serialize(stream, ProductDataSet.Model(), false);
                }

                using (var stream = storage["PIM/PimModel.json"])
                {
                    container.Resolve<IStreamSerializer>().Serialize(stream, ProductDataSet.CatalogueItems(container.Resolve<ISerializer>()).ToList(), false);
                }

                storage.Save();
            }

            var previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(_folder);
            try
            {
                return new GatewayService();
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
        }

        private List<AttributeReference> Attributes(int block)
        {
            using (var transaction = _document.Database.TransactionManager.StartTransaction())
            {
                return References(transaction)[block].GetAttributeReferences().ToList();
            }
        }

        private string Attribute(int block, string tag) => Attributes(block).Single(a => a.Tag == tag).TextString;

        private List<BlockReference> References(Transaction transaction)
        {
            var blocks = (BlockTable)transaction.GetObject(_document.Database.BlockTableId, OpenMode.ForRead);
            var modelSpace = (BlockTableRecord)transaction.GetObject(blocks[BlockTableRecord.ModelSpace], OpenMode.ForRead);
            return modelSpace.Cast<ObjectId>().Select(id => transaction.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().ToList();
        }

        private void Select(params int[] blocks)
        {
            using (var transaction = _document.Database.TransactionManager.StartTransaction())
            {
                var references = References(transaction);
                _document.Editor.SetImpliedSelection(blocks.Select(b => references[b].ObjectId).ToArray());
            }
        }

        /// <summary>The project tree as paths: "Panel 1/Loop 1/DET-OPT".</summary>
        private List<string> Tree()
        {
            IEnumerable<string> Paths(SummaryItem item, string prefix)
                => item.SummaryItemType == SummaryItemType.Device ? new[] { prefix + item.Name } : item.Items.SelectMany(i => Paths(i, prefix + (i.SummaryItemType == SummaryItemType.Device ? "" : i.Name + "/")));
            return Paths(_project.Summary.Single(), string.Empty).OrderBy(p => p).ToList();
        }

        private void EditAttribute(int block, string tag, string value)
        {
            using (var transaction = _document.Database.TransactionManager.StartTransaction())
            {
                var attribute = References(transaction)[block].GetAttributeReferences().Single(a => a.Tag == tag);
                transaction.GetObject(attribute.ObjectId, OpenMode.ForWrite);
                attribute.TextString = value;
                transaction.Commit();
            }
        }

        [Fact]
        public void Unassign_from_the_context_menu_clears_panel_and_loop_of_the_selected_blocks()
        {
            Assert.Equal(new[] { "DET-OPT", "Panel 1/Loop 1/DET-OPT", "Panel 1/Loop 1/DET-OPT" }, Tree());
            Select(0);
            var menu = Core.Application.ContextMenuExtensions.Last().Value;
            menu.OnPopup();
            var unassign = menu.MenuItems.Single(m => m.Text == PluginTexts.UnassignFromPanelAndLoopOption);
            Assert.True(unassign.Enabled);

            unassign.PerformClick();

            Assert.Equal((string.Empty, string.Empty, "Panel 1"), (Attribute(0, "SSD_PANEL"), Attribute(0, "SSD_LOOP"), Attribute(1, "SSD_PANEL")));
            Assert.Equal(new[] { "DET-OPT", "DET-OPT", "Panel 1/Loop 1/DET-OPT" }, Tree());
            Assert.Empty(_alerts);
        }

        [Fact]
        public void Assign_writes_the_panel_and_loop_entered_in_its_window_into_the_selected_blocks()
        {
            Select(2);
            // what the context menu's Assign does before it opens the (WPF) window, then the window's OK
            _selectPanelAndLoop.CopyFromBlockPanelAndLoop();
            Assert.Equal((string.Empty, string.Empty), (_selectPanelAndLoop.PanelName, _selectPanelAndLoop.LoopName));
            _selectPanelAndLoop.PanelName = " Panel 2 ";
            _selectPanelAndLoop.LoopName = "Loop 5";

            _selectPanelAndLoop.AcceptCommand.Execute(null);

            Assert.Equal(("Panel 2", "Loop 5"), (Attribute(2, "SSD_PANEL"), Attribute(2, "SSD_LOOP")));
            Assert.Equal(new[] { "Panel 1/Loop 1/DET-OPT", "Panel 1/Loop 1/DET-OPT", "Panel 2/Loop 5/DET-OPT" }, Tree());
            Assert.Empty(_alerts);
        }

        [Fact]
        public void Editing_a_blocks_attributes_moves_its_device_and_puts_back_a_read_only_value()
        {
            EditAttribute(2, "SSD_PANEL", "Panel 3");
            Assert.Equal(new[] { "Panel 1/Loop 1/DET-OPT", "Panel 1/Loop 1/DET-OPT", "Panel 3/DET-OPT" }, Tree());

            EditAttribute(2, "SSD_PRODUCT", "OTHER");
            Assert.Equal("DET-OPT", Attribute(2, "SSD_PRODUCT"));
            Assert.Empty(_alerts);
        }

        [Fact]
        public void Saving_the_drawing_saves_its_fire_project_as_ifc_beside_it()
        {
            Core.Application.RunCommand(_document, "QSAVE");

            Assert.Empty(_alerts);
            var saved = new ProjectService().LoadProject(ProjectType.FireDetection, Path.Combine(_folder, "Hotel.ifc"));
            Assert.Equal(("Hotel", "Panel 1", "Loop 1"), (saved.Name, saved.System.Panels.Single().Name, saved.System.Panels.Single().Loops.Single().Name));
            Assert.Equal(new[] { "DET-OPT", "DET-OPT" }, saved.System.Panels.Single().Loops.Single().Devices.Select(d => d.Name));
            Assert.Equal(("DET-OPT", "3"), (saved.System.Unassigned.Single().Name, saved.System.Unassigned.Single().Properties[IfcCustomAttributes.ProductId]));
        }

        /// <summary>The project palette (a WPF view in AutoCAD's palette set), closed.</summary>
        private sealed class HiddenPalette : IPaletteService
        {
            public event EventHandler<PaletteEventArgs> VisibilityChanged { add { } remove { } }
            public bool IsVisible => false;
            public void LoadPalette(Guid id, object control, string name, System.Drawing.Icon icon) => throw new NotSupportedException();
            public void TogglePalette() => throw new NotSupportedException();
            public void ClosePalette() => throw new NotSupportedException();
            public void HidePalette() => throw new NotSupportedException();
            public void SetPreviousStatus() => throw new NotSupportedException();
        }

        private sealed class NoLog : ILogService
        {
            public ILogService Error(Exception exception, string message) => throw new Xunit.Sdk.XunitException(message + ": " + exception);
            public ILogService Error(string message) => throw new Xunit.Sdk.XunitException(message);
            public ILogService Info(string message) => this;
            public ILogService Warning(string message) => this;
            public ILogService LogAction(string action) => this;
            public ILogService LogAction() => this;
        }
    }
}
