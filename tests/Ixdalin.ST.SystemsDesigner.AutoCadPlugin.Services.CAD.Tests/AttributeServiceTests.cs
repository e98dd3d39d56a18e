using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD.Tests
{
    public class AttributeServiceTests
    {
        [Theory]
        [InlineData("", "", "SSD_PANEL", "P9", "P9", "")]        // unassigned: only the typed value
        [InlineData("", "L1", "SSD_PANEL", "P9", "P9", "L1")]     // under a loop: a new panel keeps the loop
        [InlineData("P1", "", "SSD_LOOP", "L9", "P1", "L9")]      // under a panel: a new loop keeps the panel
        [InlineData("P1", "L1", "SSD_LOOP", "L9", "P1", "L9")]    // panel and loop: a new loop keeps the panel
        public void A_typed_panel_or_loop_keeps_the_other_level_of_the_device(
            string panel, string loop, string attribute, string value, string expectedPanel, string expectedLoop)
        {
            var device = new DeviceModel(1, 7, new Dictionary<object, object>());
            device.EnrichDevice(panel, loop);

            new AttributeService().CheckAttributesUpdated(device,
                new AttributesEventArgs { ObjectId = 1, AttributeName = attribute, AttributeValue = value }, out var newPanel, out var newLoop);

            Assert.Equal(expectedPanel, newPanel);
            Assert.Equal(expectedLoop, newLoop);
        }
    }
}
