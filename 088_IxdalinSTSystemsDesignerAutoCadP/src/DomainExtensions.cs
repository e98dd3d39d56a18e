/*
 * Maps a panel name and a loop name onto a DeviceModel's two-level parent hierarchy and its
 * property bag, and reads that hierarchy back as a DeviceAssignment. EnrichDevice writes the
 * parent and grandparent types; GetDeviceAssignment reads only those types, so the two agree
 * whenever the types were set by EnrichDevice.
 */
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting
{
    public static class DomainExtensions
    {
        /// <summary>
        /// Whitespace-only names count as missing: ("P1", "L2") puts loop L2 under panel P1, which
        /// reads back as IsAssignedToPanelAndLoop, while ("P1", " ") makes P1 the direct parent and
        /// clears the Loop property.
        /// </summary>
        public static void EnrichDevice(this DeviceModel device, string panel, string loop)
        {
            var hasPanelAndLoop = !string.IsNullOrWhiteSpace(panel) && !string.IsNullOrWhiteSpace(loop);
            var hasOnlyPanel = !string.IsNullOrWhiteSpace(panel) && string.IsNullOrWhiteSpace(loop);
            var hasOnlyLoop = string.IsNullOrWhiteSpace(panel) && !string.IsNullOrWhiteSpace(loop);

            if (hasPanelAndLoop)
            {
                device.GrandParentName = panel;
                device.GrandParentType = DeviceParentType.Panel;
                device.ParentName = loop;
                device.ParentType = DeviceParentType.Loop;

                device.Properties[BlockAttributes.Panel] = panel;
                device.Properties[BlockAttributes.Loop] = loop;
                return;
            }

            if (hasOnlyPanel)
            {
                // Only the grandparent type is reset in this branch and the loop-only branch;
                // GrandParentName keeps whatever value it held before.
                device.GrandParentType = DeviceParentType.Unassigned;
                device.ParentName = panel;
                device.ParentType = DeviceParentType.Panel;

                device.Properties[BlockAttributes.Panel] = panel;
                device.Properties[BlockAttributes.Loop] = string.Empty;
                return;
            }

            if (hasOnlyLoop)
            {
                device.GrandParentType = DeviceParentType.Unassigned;
                device.ParentName = loop;
                device.ParentType = DeviceParentType.Loop;

                device.Properties[BlockAttributes.Panel] = string.Empty;
                device.Properties[BlockAttributes.Loop] = loop;
                return;
            }

            // Reached when both names are missing: every name and type is cleared and both
            // properties are set to empty strings.
            device.GrandParentName = string.Empty;
            device.GrandParentType = DeviceParentType.Unassigned;
            device.ParentName = string.Empty;
            device.ParentType = DeviceParentType.Unassigned;

            device.Properties[BlockAttributes.Panel] = string.Empty;
            device.Properties[BlockAttributes.Loop] = string.Empty;
        }
        
        /// <summary>
        /// A Loop parent whose grandparent is anything other than Panel counts as loop-only, and
        /// any parent type besides Loop or Panel maps to IsUnassigned.
        /// </summary>
        public static DeviceAssignment GetDeviceAssignment(this DeviceModel device) 
        { 
            if (device.ParentType == DeviceParentType.Loop) 
            { 
                if (device.GrandParentType == DeviceParentType.Panel) 
                { 
                    return DeviceAssignment.IsAssignedToPanelAndLoop; 
                } 

                return DeviceAssignment.IsAssignedToLoop; 
            } 

            if (device.ParentType == DeviceParentType.Panel) 
            { 
                return DeviceAssignment.IsAssignedToPanel; 
            } 

            return DeviceAssignment.IsUnassigned; 
        } 
    }
}
