using System;
using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.API;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway.Tests
{
    /// <summary>
    /// The API half of the plug-in's project save (DeviceHandlerComponent.OnSavedDocument hands the drawing's
    /// project to GatewayService.SaveProject): the summary tree becomes an IFC fire project beside the drawing.
    /// With no Systems Designer installation registered, the API reads Package.dat from the working folder.
    /// </summary>
    public sealed class SaveProjectTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sdgateway-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousFolder = Directory.GetCurrentDirectory();

        public SaveProjectTests()
        {
            Directory.CreateDirectory(_folder);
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

            Directory.SetCurrentDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousFolder);
            Directory.Delete(_folder, true);
        }

        private static SummaryItem Item(SummaryItemType type, string name, int quantity = 0, params SummaryItem[] items)
        {
            var item = new SummaryItem { SummaryItemType = type, Name = name, Quantity = quantity };
            items.ToList().ForEach(item.Items.Add);
            if (type == SummaryItemType.Device)
            {
                item.Properties[IfcCustomAttributes.ProductId] = name;
            }

            return item;
        }

        [Fact]
        public void TheDrawingsSummaryIsSavedAsAnIfcFireProjectNamedAfterTheFile()
        {
            var project = new ProjectModel();
            var system = project.Summary.Single();
            system.Items.Add(Item(SummaryItemType.Panel, "Panel 1", 0,
                Item(SummaryItemType.Loop, "Loop 1", 0, Item(SummaryItemType.Device, "DET-OPT", 12)),
                Item(SummaryItemType.Device, "DET-HEAT", 1)));
            system.Items.Add(Item(SummaryItemType.Loop, "Loop 2", 0, Item(SummaryItemType.Device, "DET-HEAT", 3)));
            system.Items.Add(Item(SummaryItemType.Device, "DET-OPT", 5));
            var file = Path.Combine(_folder, "Hotel.ifc");

            new GatewayService().SaveProject(file, project);

            var saved = new ProjectService().LoadProject(ProjectType.FireDetection, file);
            Assert.Equal(("Hotel", "Hotel"), (saved.Name, saved.System.Name));
            var panel = saved.System.Panels.Single();
            Assert.Equal(("Panel 1", "Loop 1"), (panel.Name, panel.Loops.Single().Name));
            Assert.Equal(("DET-OPT", 12), (panel.Loops.Single().Devices.Single().Name, panel.Loops.Single().Devices.Single().Quantity));
            Assert.Equal(("DET-HEAT", 1), (panel.Devices.Single().Name, panel.Devices.Single().Quantity));
            Assert.Equal(("Loop 2", 3), (saved.System.Loops.Single().Name, saved.System.Loops.Single().Devices.Single().Quantity));
            Assert.Equal(("DET-OPT", 5, "DET-OPT"), (saved.System.Unassigned.Single().Name, saved.System.Unassigned.Single().Quantity, saved.System.Unassigned.Single().Properties[IfcCustomAttributes.ProductId]));
        }
    }
}
