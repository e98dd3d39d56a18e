/*
 * Writes a project to an IFC4 file by building an in-memory xbim store and saving it. SaveProject
 * creates the project and one distribution system and links them. It then turns the system's
 * unassigned devices, loops and panels into IFC elements, linking each to its parent with its own
 * aggregation relation. Panels and loops recurse into their children, so the output tree mirrors
 * the input nesting. Each builder opens and commits its own transaction on the shared store, and
 * an element is created before the relation that links it, so transactions never overlap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.SharedBldgServiceElements;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO.IFC
{
    public class IFCWriter : IIFCWriter
    {
        /// <summary>
        /// Throws on a null path, project or system. The store is disposed after saving, so nothing
        /// is written if any step throws before SaveAs.
        /// </summary>
        public void SaveProject(String filePath, Project projectData)
        {
            ArgumentChecker.ThrowIfNull(() => filePath);
            ArgumentChecker.ThrowIfNull(() => projectData);
            ArgumentChecker.ThrowIfNull(() => projectData.System);

            using (var model = CreateAndInitModel())
            {
                var project = BuildProject(model, projectData.Name);
                var distributionSystem = BuildDistributionSystem(model, projectData.System.Name);

                // The project is the relating object and the system the related one, which makes
                // the system a child of the project.
                BuildRelationAggregate(model, project, distributionSystem);

                // Unassigned devices hang directly off the distribution system.
                foreach(Device device in projectData.System.Unassigned)
                {
                    BuildDevice(model, device, distributionSystem);
                };

                foreach (Loop loop in projectData.System.Loops)
                {
                    BuildLoop(model, distributionSystem, loop);
                };

                foreach (Panel panel in projectData.System.Panels)
                {
                    BuildPanel(model, panel, distributionSystem);
                }

                // StorageType.Ifc writes the STEP text format to filePath.
                model.SaveAs(filePath, Xbim.IO.StorageType.Ifc);
            }
        }

        private static void BuildPanel(IfcStore model, Panel panel, IfcDistributionSystem system)
        {
            // Adds a default Type entry only when it is absent, which changes the caller's
            // Panel.Properties dictionary; an existing Type value is kept.
            if (!panel.Properties.ContainsKey(IfcCustomAttributes.Type))
            {
                panel.Properties.Add(IfcCustomAttributes.Type, "Panel");
            }

            var panelElement = BuildDistributionElement(model, panel.Name, panel.Properties);

            foreach (Loop loop in panel.Loops)
            {
                BuildLoop(model, panelElement, loop);
            }

            foreach (Device device in panel.Devices)
            {
                BuildDevice(model, device, panelElement);
            }

            // The panel is linked to the system only after its loops and devices are built and
            // linked to it.
            BuildRelationAggregate(model, system, panelElement);
        }

        /// <summary>
        /// Uses the same Type defaulting as BuildPanel, with "Device" as the value. The control
        /// element is then aggregated under the given parent, which is either the system or a panel
        /// element.
        /// </summary>
        private static void BuildDevice(IfcStore model, Device device, IfcObjectDefinition parentElement)
        {
            if (!device.Properties.ContainsKey(IfcCustomAttributes.Type))
            {
                device.Properties.Add(IfcCustomAttributes.Type, "Device");
            }

            var deviceElement = BuildDistributionControlElement(model, device.Name, device.Quantity, device.Properties);

            BuildRelationAggregate(model, parentElement, deviceElement);
        }

        private static void BuildLoop(IfcStore model, IfcObjectDefinition parentElement, Loop loop)
        {
            if (!loop.Properties.ContainsKey(IfcCustomAttributes.Type))
            {
                loop.Properties.Add(IfcCustomAttributes.Type, "Loop");
            }

            var loopElement = BuildDistributionElement(model, loop.Name, loop.Properties);

            // Loop devices go straight to BuildDistributionControlElement, so no Type entry is
            // added to their properties as BuildDevice would add.
            foreach (Device device in loop.Devices)
            {
                var deviceElement = BuildDistributionControlElement(model, device.Name, device.Quantity, device.Properties);

                BuildRelationAggregate(model, loopElement, deviceElement);
            }

            BuildRelationAggregate(model, parentElement, loopElement);
        }

        private static IfcStore CreateAndInitModel()
        {  
            // The application name and version in the editor credentials come from the file
            // version info of the assembly containing this class.
            var fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            var credentials = new XbimEditorCredentials
            {
                ApplicationFullName = fileVersion.ProductName,
                ApplicationVersion = fileVersion.FileVersion
            };

            return IfcStore.Create(credentials, Xbim.Common.Step21.XbimSchemaVersion.Ifc4, Xbim.IO.XbimStoreType.InMemoryModel);
        }

        private static IfcProject BuildProject(IfcStore model, String name)
        {
            ArgumentChecker.ThrowIfNull(() => name);

            // The entity is created and named inside a transaction. The committed instance is
            // returned and later used in relations.
            using (ITransaction txn = model.BeginTransaction())
            {
                var project = model.Instances.New<IfcProject>();
                project.Name = name;

                txn.Commit();

                return project;
            }
        }

        private static IfcDistributionSystem BuildDistributionSystem(IfcStore model, String name)
        {
            ArgumentChecker.ThrowIfNull(() => name);

            using (ITransaction txn = model.BeginTransaction())
            {
                var system = model.Instances.New<IfcDistributionSystem>();
                system.Name = name;

                txn.Commit();

                return system;
            }
        }

        private static IfcDistributionElement BuildDistributionElement(IfcStore model, String name, IDictionary<object, object> properties)
        {
            ArgumentChecker.ThrowIfNull(() => name);

            using (ITransaction txn = model.BeginTransaction())
            {
                var element = model.Instances.New<IfcDistributionElement>();
                element.Name = name;

                AddProperties(model, properties, element);

                txn.Commit();

                return element;
            }
        }

        /// <summary>
        /// Creates a new IfcRelAggregates on every call. A parent with three children therefore
        /// gets three separate relations, not one relation holding all three.
        /// </summary>
        private static void BuildRelationAggregate(IfcStore model, IfcObjectDefinition relatingObject, IfcObjectDefinition relatedObject)
        {
            using (ITransaction txn = model.BeginTransaction())
            {
                model.Instances.New<IfcRelAggregates>(rel =>
                {
                    rel.RelatingObject = relatingObject;
                    rel.RelatedObjects.Add(relatedObject);
                });

                txn.Commit();
            }
        }

        private static IfcDistributionControlElement BuildDistributionControlElement(IfcStore model, String name, Int32 count, IDictionary<object, object> properties)
        {
            using (ITransaction txn = model.BeginTransaction())
            {
                var element = model.Instances.New<IfcDistributionControlElement>();
                element.Name = name;
                
                // A device quantity of 4 becomes an IfcQuantityCount with CountValue 4, attached
                // to the element under the set name "Quantities".
                var quantities = model.Instances.New<IfcQuantityCount>();
                quantities.CountValue = count;

                element.AddQuantity("Quantities", quantities);

                AddProperties(model, properties, element);

                txn.Commit();

                return element;
            }
        }

        private static void AddProperties(IfcStore model, IDictionary<object, object> properties, IfcObjectDefinition element)
        {
            // A null or empty dictionary creates no property set and no relation.
            if (null != properties && properties.Count >= 1)
            {
                model.Instances.New<IfcRelDefinesByProperties>(relation =>
                {
                    relation.RelatedObjects.Add(element);
                    relation.RelatingPropertyDefinition = model.Instances.New<IfcPropertySet>(propertySet =>
                    {
                        // Each entry becomes a single-valued text property, with both key and
                        // value converted by ToString, so neither may be null. A value of 12 is
                        // written as the text "12".
                        foreach (KeyValuePair<object, object> property in properties)
                        {
                            propertySet.HasProperties.Add(model.Instances.New<Xbim.Ifc4.PropertyResource.IfcPropertySingleValue>(p =>
                            {
                                p.Name = property.Key.ToString();
                                p.NominalValue = new Xbim.Ifc4.MeasureResource.IfcText(property.Value.ToString());
                            }));
                        }
                    });
                });
            }
        }
    }
}
