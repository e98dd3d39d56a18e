using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Tests
{
    public class DomainExtensionsTests
    {
        static DeviceModel Device() => new DeviceModel(42, 7, new Dictionary<object, object>());

        [Theory]
        [InlineData("P1", "L1", DeviceAssignment.IsAssignedToPanelAndLoop, "L1", "P1")]
        [InlineData("P1", " ", DeviceAssignment.IsAssignedToPanel, "P1", null)]
        [InlineData("", "L1", DeviceAssignment.IsAssignedToLoop, "L1", null)]
        [InlineData(" ", null, DeviceAssignment.IsUnassigned, "", "")]
        public void EnrichDevice_sets_the_hierarchy_that_GetDeviceAssignment_reads_back(
            string panel, string loop, DeviceAssignment expected, string parent, string grandParent)
        {
            var device = Device();

            device.EnrichDevice(panel, loop);

            Assert.Equal(expected, device.GetDeviceAssignment());
            Assert.Equal(parent, device.ParentName);
            Assert.Equal(grandParent, device.GrandParentName);
            Assert.Equal(string.IsNullOrWhiteSpace(panel) || expected == DeviceAssignment.IsUnassigned ? string.Empty : panel,
                device.Properties[BlockAttributes.Panel]);
        }

        [Fact]
        public void Reassigning_to_a_panel_only_keeps_the_old_grandparent_name_but_drops_its_type()
        {
            var device = Device();
            device.EnrichDevice("P1", "L1");

            device.EnrichDevice("P2", string.Empty);

            Assert.Equal("P1", device.GrandParentName);
            Assert.Equal(DeviceParentType.Unassigned, device.GrandParentType);
            Assert.Equal(string.Empty, device.Properties[BlockAttributes.Loop]);
            Assert.Equal(DeviceAssignment.IsAssignedToPanel, device.GetDeviceAssignment());
        }
    }
}
