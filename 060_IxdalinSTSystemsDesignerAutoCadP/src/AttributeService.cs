/*
 * Works out the panel and loop a device should have after one of its block attributes is edited.
 * The device's current assignment picks the case. The edited attribute's new value fills its own
 * output. Where the device already belongs somewhere, the other output is copied from its parent
 * or grandparent name, so the pair comes back complete.
 */
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    /// <summary>
    /// manage attributes
    /// </summary>
    public class AttributeService : IAttributeService
    {
        /// <summary>
        /// Checks the attributes updated.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="e">The e.</param>
        /// <param name="panel">The panel.</param>
        /// <param name="loop">The loop.</param>
        public void CheckAttributesUpdated(DeviceModel device, AttributesEventArgs e, out string panel, out string loop)
        {
            // Both outputs start empty, so an attribute other than panel or loop, or an assignment
            // with no case, gives two empty strings.
            panel = string.Empty;
            loop = string.Empty;
            var assignment = device.GetDeviceAssignment();
            switch (assignment)
            {
                // With no current assignment, only the edited value is returned and the other
                // output stays empty.
                case DeviceAssignment.IsUnassigned:
                    {
                        if (e.AttributeName == BlockAttributes.Panel)
                        {
                            panel = e.AttributeValue;
                        }
                        else if (e.AttributeName == BlockAttributes.Loop)
                        {
                            loop = e.AttributeValue;
                        }
                        break;
                    }

                // Here the parent is the loop, so a panel edit keeps it through ParentName; a loop
                // edit leaves panel empty.
                case DeviceAssignment.IsAssignedToLoop:
                    {
                        if (e.AttributeName == BlockAttributes.Panel)
                        {
                            panel = e.AttributeValue;
                            loop = device.ParentName;
                        }
                        else if (e.AttributeName == BlockAttributes.Loop) loop = e.AttributeValue;

                        break;
                    }

                // Here the parent is the panel, so a loop edit keeps it through ParentName; a
                // panel edit leaves loop empty.
                case DeviceAssignment.IsAssignedToPanel:
                    {
                        if (e.AttributeName == BlockAttributes.Panel)
                        {
                            panel = e.AttributeValue;
                        }
                        else if (e.AttributeName == BlockAttributes.Loop)
                        {
                            panel = device.ParentName;
                            loop = e.AttributeValue;
                        }
                        break;
                    }

                // In this case the parent is the loop and the grandparent the panel, so whichever
                // value was not edited comes from the matching ancestor.
                case DeviceAssignment.IsAssignedToPanelAndLoop:
                    {
                        if (e.AttributeName == BlockAttributes.Panel)
                        {
                            panel = e.AttributeValue;
                            loop = device.ParentName;
                        }
                        else if (e.AttributeName == BlockAttributes.Loop)
                        {
                            panel = device.GrandParentName;
                            loop = e.AttributeValue;
                        }

                        break;
                    }
            }
        }
    }
}
