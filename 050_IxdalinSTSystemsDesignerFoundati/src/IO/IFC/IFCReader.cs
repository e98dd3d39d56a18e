/*
 * Reads an IFC file through Xbim's IfcStore and maps its project and distribution system into a
 * Project holding a ProjectSystem. LoadProject opens the store, requires one IIfcProject and one
 * IfcDistributionSystem among the project's decomposed children, then builds three collections
 * from the system's children: devices, loops and panels. Panels and loops are recognised by a
 * custom Type property equal to "Panel" or "Loop", and each carries the control elements it
 * decomposes into as Devices. All reading happens inside the using block, while the store is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.IO;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO.IFC
{
    public class IFCReader : IIFCReader
    {
        public Project LoadProject(string filePath)
        {
            ArgumentChecker.ThrowIfNull(() => filePath);

            var project = new Project();

            using (var store = IfcStore.Open(filePath))
            {
                // SingleOrDefault yields null only when there is no project; more than one makes
                // it throw InvalidOperationException, so only the empty case reaches the custom
                // exception below.
                var ifcProject = store.Instances.OfType<IIfcProject>().SingleOrDefault();
                if (ifcProject == null)
                {
                    throw new InvalidIfcProjectException("Invalid number of IIfcProject");
                }
                project.Name = ifcProject.Name;

                // Only direct children of the project through IsDecomposedBy are searched; the
                // same zero-or-many rule as above applies.
                var ifcDistributionSystem = ifcProject.IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IfcDistributionSystem>().SingleOrDefault();
                if (ifcDistributionSystem == null)
                {
                    throw new InvalidIfcProjectException("Invalid number of IfcDistributionSystem");
                }

                // These devices are chosen by CLR type alone, with no check of the Type property.
                var unsignedDevices = GetUnsignedDevices(ifcDistributionSystem);
                var systemLoops = GetSystemLoops(ifcDistributionSystem);
                var panels = GetPanels(ifcDistributionSystem);

                project.System = new ProjectSystem(panels, systemLoops, unsignedDevices) { Name = ifcDistributionSystem.Name };
            }

            return project;
        }

        private static List<Device> GetDeviceProperties(IEnumerable<IfcDistributionControlElement> devices)
        {
            // Each control element becomes a Device carrying its property set, its Name and the
            // quantity from GetQuantity.
            return devices.Select(device => new Device(device.GetProperties()) { Name = device.Name, Quantity = device.GetQuantity() }).ToList();
        }

        private static List<Panel> GetPanels(IfcDistributionSystem system)
        {
            // The Type value is read with an empty-string default, so elements without that
            // property never match "Panel" and are skipped.
            var panels = system.IsDecomposedBy.SelectMany(r => r.RelatedObjects)
                                        .OfType<IIfcDistributionElement>()
                                        .Where(c => (c.GetProperties().GetValue(IfcCustomAttributes.Type, string.Empty).ToString()) == "Panel");

            var panelList = new List<Panel>();

            // For each panel this pairs its "Loop"-typed children, its direct control-element
            // children turned into Devices, and an empty loop list, then deconstructs the tuple.
            foreach (var (panel, loops, loopList, panelDeviceList) 
                in panels
                        .Select(panel => new { panel, loops = panel.IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IIfcDistributionElement>().Where(c => (c.GetProperties().GetValue(IfcCustomAttributes.Type, string.Empty).ToString()) == "Loop") })
                        .Select(c => new { c.panel, c.loops, panelDevices = c.panel.IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IfcDistributionControlElement>() })
                        .Select(c => new { c.panel, c.loops, c.panelDevices, loopList = new List<Loop>() })
                        .Select(c => (c.panel, c.loops, c.loopList, GetDeviceProperties(c.panelDevices))))
            {
                // GetPanelLoops is lazy; AddRange enumerates it here, while the store is still
                // open.
                loopList.AddRange(GetPanelLoops(loops));
                panelList.Add(CreateNewPanel(loopList, panelDeviceList, panel));
            }
            return panelList;
        }

        private static Panel CreateNewPanel(List<Loop> loopList, List<Device> panelDeviceList, IIfcDistributionElement panel)
        {
            return new Panel(loopList, panelDeviceList, panel.GetProperties())
            {
                Name = panel.Name
            };
        }

        /// <summary>
        /// Builds each loop from its direct control-element children; nothing runs until the result
        /// is enumerated.
        /// </summary>
        private static IEnumerable<Loop> GetPanelLoops(IEnumerable<IIfcDistributionElement> loops)
        {
            return loops.Select(loop => new { loop, loopDevices = loop.IsDecomposedBy.SelectMany(r => r.RelatedObjects).OfType<IfcDistributionControlElement>() })
                        .Select(c => new Loop(GetDeviceProperties(c.loopDevices), c.loop.GetProperties())
                        {
                            Name = c.loop.Name
                        });
                        
        }

        /// <summary>
        /// Collects loops hanging directly under the system, as opposed to those under a panel, and
        /// builds them eagerly into a list.
        /// </summary>
        private static List<Loop> GetSystemLoops(IfcDistributionSystem system)
        {
            var loops = system.IsDecomposedBy.SelectMany(r => r.RelatedObjects)
                                        .OfType<IIfcDistributionElement>()
                                        .Where(c => (c.GetProperties().GetValue(IfcCustomAttributes.Type, string.Empty).ToString()) == "Loop");

            var loopList = new List<Loop>();

            foreach (var loop in loops)
            {
                var devices = loop.IsDecomposedBy.SelectMany(r => r.RelatedObjects)
                                            .OfType<IfcDistributionControlElement>()
                                            .Select(loopDevice => new Device(loopDevice.GetProperties())
                                            {
                                                Name = loopDevice.Name,
                                                Quantity = IfcExtensions.GetQuantity(loopDevice)
                                            })
                                            .ToList();
                loopList.Add(new Loop(devices, loop.GetProperties())
                {
                    Name = loop.Name
                });
            }

            return loopList;
        }

        /// <summary>
        /// Takes the system's direct control-element children, whatever their Type property says.
        /// </summary>
        private static List<Device> GetUnsignedDevices(IfcDistributionSystem system)
        {
            return system.IsDecomposedBy.SelectMany(r => r.RelatedObjects)
                            .OfType<IfcDistributionControlElement>()
                            .Select(unsignedDevice => new Device(unsignedDevice.GetProperties()) { Name = unsignedDevice.Name, Quantity = IfcExtensions.GetQuantity(unsignedDevice) })
                            .ToList();
        }
    }
}
