using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.PIM;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests
{
    /// <summary>
    /// A small product data set: a project holds panels, a panel holds detectors of two types.
    /// The detectors' taxonomy comes from the product catalogue items.
    /// </summary>
    internal static class ProductDataSet
    {
        public const int ProjectId = 1;
        public const int PanelId = 2;
        public const int OpticalDetectorId = 3;
        public const int HeatDetectorId = 4;
        public const int PanelsInterfaceId = 10;
        public const int DetectorsInterfaceId = 11;

        // every attribute the model services look up by name
        private static readonly string[] AttributeNames =
        {
            "RedundancySuffix", "AvoidSelection", "BOMSortingOrder", "TopSelectorAspectSkip", "ForceAvailability", "SkipTenderText",
            "TaxonomyAspectToPropertyMapping", "ViewTemplate", "BomCategoryFromParent", "PropertyDependentProduct", "PropertyPossibleValues",
            "TaxonomyPropertyTemplates", "PrefferedProductSelector", "AlternateConnectionRoot", "BomCategoryPrefix", "LevelDefinitions",
            "ScopedInterface", "ProductMirrors", "SupportsQuantity", "BehaviorProperties", "ErrorMessageProvider", "InfoProvider",
            "ProductCombinationNaming", "NamedProducts", "PropertyValueRange", "IsExpandable", "CountryDependentInterfaces", "InterfaceGroups",
            "ScopeBehavior", "LimitInterfaceGroup", "ProductInfoCategoryPrefix", "Properties", "RegisterErrorInView", "Removed",
            "PropertyDefaultValue", "IgnoreBomView", "LevelVirtualParent", "OverrideAvailabilityStatus", "PiecesInPackage", "SAPDataProviderName",
            "BomQuantityProviderName",
        };

        private static int AttributeId(string name) => 100 + System.Array.IndexOf(AttributeNames, name);

        public static DataModel Model()
        {
            return new DataModel
            {
                Version = 1,
                Products = new[]
                {
                    new Product { Id = ProjectId, Name = "PROJECT", Type = ProductTypes.Designer },
                    new Product { Id = PanelId, Name = "PANEL-1", Type = ProductTypes.Block },
                    new Product { Id = OpticalDetectorId, Name = "DET-OPT", Type = ProductTypes.Block },
                    new Product { Id = HeatDetectorId, Name = "DET-HEAT", Type = ProductTypes.Block },
                },
                Interfaces = new[]
                {
                    new Interface { Id = PanelsInterfaceId, Name = "Panels", Type = InterfaceTypes.Tree },
                    new Interface { Id = DetectorsInterfaceId, Name = "Detectors", Type = InterfaceTypes.Tree },
                    new Interface { Id = 12, Name = "NetworkingExtensions", Type = InterfaceTypes.Constraint },
                },
                Attributes = AttributeNames.Select((name, index) => new AttributeDeclaration { Id = 100 + index, Name = name, Type = name == "BomCategoryFromParent" ? AttributeType.Integer : AttributeType.StringList }).ToArray(),
                // both tree interfaces are visible scopes: the project stores what hangs below them
                AttributeAssignments = new[] { PanelsInterfaceId, DetectorsInterfaceId }
                    .Select(id => new AttributeAssignment { FirstId = id, SecondId = AttributeId("ScopedInterface"), Value = "Visible", Type = AttributeAssignmentType.Interface })
                    // heat detectors are offered only for German projects
                    .Append(new AttributeAssignment { FirstId = HeatDetectorId, SecondId = AttributeId("PropertyDependentProduct"), Value = "ProjectCountry=Germany", Type = AttributeAssignmentType.Product })
                    // the panel (a scope itself) takes its BOM category from its scoped parent
                    .Append(new AttributeAssignment { FirstId = PanelId, SecondId = AttributeId("BomCategoryFromParent"), Value = "0", Type = AttributeAssignmentType.Product })
                    .ToArray(),
                InterfaceAssignments = new[]
                {
                    // a child's tree interface points down to its host; the host holds it "up"
                    new InterfaceAssignment { FirstId = ProjectId, SecondId = PanelsInterfaceId, IsDownDirection = false, Multiplicity = 10 },
                    new InterfaceAssignment { FirstId = PanelId, SecondId = PanelsInterfaceId, IsDownDirection = true, Multiplicity = 1 },
                    new InterfaceAssignment { FirstId = PanelId, SecondId = DetectorsInterfaceId, IsDownDirection = false, Multiplicity = 100 },
                    new InterfaceAssignment { FirstId = PanelId, SecondId = 12, IsDownDirection = false, Multiplicity = 0 },
                    new InterfaceAssignment { FirstId = ProjectId, SecondId = 12, IsDownDirection = true, Multiplicity = 0 },
                    new InterfaceAssignment { FirstId = OpticalDetectorId, SecondId = DetectorsInterfaceId, IsDownDirection = true, Multiplicity = 1 },
                    new InterfaceAssignment { FirstId = HeatDetectorId, SecondId = DetectorsInterfaceId, IsDownDirection = true, Multiplicity = 1 },
                },
            };
        }

        public static IEnumerable<PimItem> CatalogueItems(Foundation.ISerializer serializer)
        {
            PimItem Taxonomy(string ctn, string type) => new PimItem
            {
                Ctn = ctn,
                Property = "Taxonomy",
                Aspects = new[] { "en" },
                Value = serializer.Serialize(new[]
                {
                    new PimTaxonomyAspect { AspectId = "Category", AspectDisplay = "Category", ValueId = "Detector", ValueDisplay = "Detector" },
                    new PimTaxonomyAspect { AspectId = "Type", AspectDisplay = "Type", ValueId = type, ValueDisplay = type + " detector" },
                }, false),
            };

            PimItem Available(string ctn) => new PimItem { Ctn = ctn, Property = "AvailabilityStatus", Aspects = new[] { "Available" }, Value = "EmeaPortfolio" };

            return new[] { Taxonomy("PANEL-1", "Panel"), Taxonomy("DET-OPT", "Optical"), Taxonomy("DET-HEAT", "Heat") }
                .Concat(new[] { "PROJECT", "PANEL-1", "DET-OPT", "DET-HEAT" }.Select(Available));
        }
    }
}
