using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class IfcTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ifc");

        public void Dispose()
        {
            File.Delete(_path);
        }

        private static Device Device(string name, int quantity, string productId)
        {
            var device = new Device { Name = name, Quantity = quantity };
            device.Properties.Add(IfcCustomAttributes.ProductId, productId);
            return device;
        }

        [Fact]
        public void ProjectIsWrittenAndReadBackWithPanelsLoopsAndDevices()
        {
            var panelLoop = new Loop(new List<Device> { Device("Détecteur 'O'", 12, "P-1") }) { Name = "Loop 1" };
            var panel = new Panel(new List<Loop> { panelLoop }, new List<Device> { Device("Keypad", 1, "K-1") }) { Name = "Panel A" };
            var systemLoop = new Loop(new List<Device> { Device("Sounder", 3, "S-1") }) { Name = "Loop 2" };
            var project = new Project
            {
                Name = "Office",
                System = new ProjectSystem(new List<Panel> { panel }, new List<Loop> { systemLoop }, new List<Device> { Device("Spare", 5, "X-1") }) { Name = "Fire" }
            };

            using (var container = FoundationContainer.Build())
            {
                container.Resolve<IIFCWriter>().SaveProject(_path, project);
                var read = container.Resolve<IIFCReader>().LoadProject(_path);

                Assert.Equal("Office", read.Name);
                Assert.Equal("Fire", read.System.Name);
                var unassigned = read.System.Unassigned.Single();
                Assert.Equal(("Spare", 5, "X-1", "Device"), (unassigned.Name, unassigned.Quantity, unassigned.Properties[IfcCustomAttributes.ProductId], unassigned.Properties[IfcCustomAttributes.Type]));
                var loop = read.System.Loops.Single();
                Assert.Equal(("Loop 2", "Sounder", 3), (loop.Name, loop.Devices.Single().Name, loop.Devices.Single().Quantity));
                var readPanel = read.System.Panels.Single();
                Assert.Equal("Panel A", readPanel.Name);
                Assert.Equal(("Keypad", 1), (readPanel.Devices.Single().Name, readPanel.Devices.Single().Quantity));
                Assert.Equal("Loop 1", readPanel.Loops.Single().Name);
                Assert.Equal(("Détecteur 'O'", 12, "P-1"), (readPanel.Loops.Single().Devices.Single().Name, readPanel.Loops.Single().Devices.Single().Quantity, readPanel.Loops.Single().Devices.Single().Properties[IfcCustomAttributes.ProductId]));
            }
        }

        [Fact]
        public void FileWithoutProjectOrWithoutSystemIsRefused()
        {
            using (var container = FoundationContainer.Build())
            {
                var reader = container.Resolve<IIFCReader>();

                File.WriteAllText(_path, "ISO-10303-21;\nHEADER;\nENDSEC;\nDATA;\nENDSEC;\nEND-ISO-10303-21;\n");
                Assert.Equal("Invalid number of IIfcProject", Assert.Throws<InvalidIfcProjectException>(() => reader.LoadProject(_path)).Message);

                File.WriteAllText(_path, "ISO-10303-21;\nHEADER;\nENDSEC;\nDATA;\n#1=IFCPROJECT('1',$,'Office',$,$,$,$,$,$);\nENDSEC;\nEND-ISO-10303-21;\n");
                Assert.Equal("Invalid number of IfcDistributionSystem", Assert.Throws<InvalidIfcProjectException>(() => reader.LoadProject(_path)).Message);

                Assert.Throws<ArgumentNullException>(() => reader.LoadProject(null));
            }
        }
    }
}
