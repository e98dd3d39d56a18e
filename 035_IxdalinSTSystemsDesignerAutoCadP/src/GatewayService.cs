/*
 * Turns a project summary tree into an IFC-style Project and saves it through the project service,
 * and maps catalogue products into SsdProduct objects. SaveProject takes the first summary item as
 * the system root and splits its direct children into panels, loops and devices. Panels get their
 * own nested loops and devices, while loops and devices directly under the root are attached to
 * the system itself. Both product overloads go through one mapping routine; the parameterless
 * overload first reads the language from the settings service. The constructor creates the three
 * backing services itself, so they are fixed for the lifetime of the instance.
 */
namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway
{
    using Ixdalin.ST.SystemsDesigner.API;
    using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
    using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The GatewayService knows everything about the SSD API.
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.IService" />
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.IGatewayService" />
    public class GatewayService : IGatewayService
    {
        private readonly SettingsService _settingsService;

        private readonly ProjectService _projectService;

        private readonly ProductService _productService;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GatewayService"/> class.
        /// </summary>
        public GatewayService()
        {
            // The settings, project and product services are created here rather than passed in,
            // so every GatewayService works against its own instances and they cannot be swapped
            // out.
            _settingsService = new SettingsService();
            _projectService = new ProjectService();
            _productService = new ProductService();
        }

        /// <summary>
        /// Gets the products.
        /// </summary>
        /// <returns>The collection of products in the users current language.</returns>
        public IEnumerable<SsdProduct> GetProducts()
        {
            return GetProductsInternal(GetLanguage());
        }

        /// <summary>
        /// Gets the products.
        /// </summary>
        /// <param name="language">The language in which the products should be returned.</param>
        /// <returns>
        /// The collection of products in the given language.
        /// </returns>
        public IEnumerable<SsdProduct> GetProducts(string language)
        {
            return GetProductsInternal(language);
        }

        /// <summary>
        /// Saves the project to the given file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="projectData">The data to save.</param>
        [SuppressMessage("NDepend", "ND1609:MethodsShouldHaveALowCRAPScore", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/88417")]
        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/88417")]
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        public void SaveProject(string filePath, ProjectModel projectData)
        {
            // The file name without its extension becomes the name of both the Project and its
            // ProjectSystem; for example "C:\Plans\Site A.ssd" gives "Site A".
            var projectName = Path.GetFileNameWithoutExtension(filePath);

            // Only the first summary item is treated as the system root; any further top-level
            // items are not read.
            var systemRoot = projectData.Summary.FirstOrDefault();

            // An empty summary ends the call here, so nothing is written to the file path and no
            // error is raised.
            if (systemRoot is null)
            {
                return;
            }

            // These filters look only at direct children of the root and are lazy, so they are
            // evaluated when CreatePanels and CreateLoopsConnectedToSystem enumerate them.
            var panels = systemRoot.Items.Where(c => c.SummaryItemType == SummaryItemType.Panel);
            var loops = systemRoot.Items.Where(c => c.SummaryItemType == SummaryItemType.Loop);
            var ifcPanels = CreatePanels(panels);

            // These are loops that hang directly off the system root; loops nested under a panel
            // are built inside CreatePanels instead, so each loop ends up where it sits in the
            // tree.
            var ifcLoops = CreateLoopsConnectedToSystem(loops);

            // Only devices that are direct children of the root are attached to the system here;
            // devices under panels or loops are collected by GetParentDevices.
            var ifcDevices = CreateDevicesConnectedToSystem(systemRoot);

            var project = CreateProject(projectName, ifcPanels, ifcLoops, ifcDevices);

            _projectService.SaveProject(ProjectType.Project, filePath, project);
        }

        private IEnumerable<SsdProduct> GetProductsInternal(string language)
        {
            // Each source product is copied into a new SsdProduct, so the returned list does not
            // share product objects with the product service.
            var ssdProducts = new List<SsdProduct>();

            var products = _productService.GetProducts(language);

            foreach (var product in products)
            {
                var ssdProduct = new SsdProduct
                {
                    Id = product.Id,
                    Ctn = product.Ctn,
                    SapNumber = product.SapNumber,
                    CadResourceUrl = product.CadResourceUrl,
                };

                // When a product has no taxonomy, Taxonomies is not assigned at all; an empty
                // taxonomy still gives an empty list, so callers can tell the two cases apart.
                if (!(product.Taxonomy is null))
                {
                    List<Taxonomy> taxonomies = new List<Taxonomy>();

                    foreach (var productTaxonomy in product.Taxonomy)
                    {
                        taxonomies.Add(new Taxonomy
                        {
                            AspectDisplay = productTaxonomy.AspectDisplay,
                            AspectId = productTaxonomy.AspectId,
                            ValueDisplay = productTaxonomy.ValueDisplay,
                            ValueId = productTaxonomy.ValueId,
                        });

                    }

                    ssdProduct.Taxonomies = taxonomies;
                }

                ssdProducts.Add(ssdProduct);
            }

            return ssdProducts;
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private Project CreateProject(string name, List<Panel> ifcPanels, List<Loop> ifcLoops, List<Device> ifcDevices)
        {
            // The same name is set on the project and on its system, so both carry the file name
            // taken in SaveProject.
            return new Project
            {
                Name = name,
                System = new ProjectSystem(ifcPanels, ifcLoops, ifcDevices)
                {
                    Name = name,
                },
            };
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private List<Device> CreateDevicesConnectedToSystem(SummaryItem systemRoot)
        {
            // This builds the same kind of Device list as GetParentDevices, applied to the system
            // root.
            return systemRoot.Items.Where(item => item.SummaryItemType == SummaryItemType.Device)
                .Select(device =>
                {
                    return new Device(device.Properties)
                    {
                        Name = device.Name,
                        Quantity = device.Quantity,
                    };
                }).ToList();
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private List<Loop> CreateLoopsConnectedToSystem(IEnumerable<SummaryItem> loops)
        {
            var ifcLoops = new List<Loop>();
            foreach (var loop in loops)
            {
                var loopDevices = GetParentDevices(loop);

                ifcLoops.Add(CreateLoop(loopDevices, loop.Name));
            }

            return ifcLoops;
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private List<Panel> CreatePanels(IEnumerable<SummaryItem> panels)
        {
            var ifcPanels = new List<Panel>();
            // Each panel takes its direct device children as panel devices, and each direct loop
            // child becomes a Loop holding that loop's own devices. For example, a panel P with
            // device D1 and loop L holding device D2 gives Panel P with loops [L with D2] and
            // devices [D1].
            panels.ToList().ForEach(p =>
            {
                var loopsOnSystem = new List<Loop>();
                var panelDevices = GetParentDevices(p);

                // Only loops directly under the panel are read; a loop nested inside another loop
                // is not picked up.
                foreach (var loop in p.Items.Where(c => c.SummaryItemType == SummaryItemType.Loop))
                {
                    var loopDevices = GetParentDevices(loop);
                    loopsOnSystem.Add(CreateLoop(loopDevices, loop.Name));
                }

                ifcPanels.Add(new Panel(loopsOnSystem, panelDevices)
                {
                    Name = p.Name,
                });
            });

            return ifcPanels;
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private Loop CreateLoop(IList<Device> loopDevices, string name)
        {
            // A Loop is just its devices plus its name; it is shared by panel loops and system
            // loops so both are shaped the same way.
            return new Loop(loopDevices)
            {
                Name = name,
            };
        }

        /// <summary>
        /// Gets the given language from application settings.
        /// </summary>
        /// <returns>The configured language.</returns>
        public string GetLanguage()
        {
            // This value is what the parameterless GetProducts passes on as the language.
            return _settingsService.GetLanguage();
        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "To unit test this code, we must refactor the class. PBI https://alm.example/tfs/DefaultCollection/Project/_workitems/edit/91591")]
        private List<Device> GetParentDevices(SummaryItem parent)
        {
            // Only direct children of type Device are taken; items of other types and anything
            // nested deeper are skipped, and a parent with no device children yields an empty
            // list.
            return parent.Items.Where(c => c.SummaryItemType == SummaryItemType.Device)
                .Select(device =>
                {
                    // Each Device is built from the summary item's properties, with Name and
                    // Quantity copied over.
                    return new Device(device.Properties)
                    {
                        Name = device.Name,
                        Quantity = device.Quantity,
                    };
                }).ToList();
        }
    }
}
