/*
 * Top-level data model holding a version number, arrays of products, interfaces and attribute
 * declarations, and the assignments that link entities by id.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DataModel
    {
        public int Version { get; set; }

        public Product[] Products { get; set; }

        public Interface[] Interfaces { get; set; }

        public AttributeDeclaration[] Attributes { get; set; }

        public AttributeAssignment[] AttributeAssignments { get; set; }

        public InterfaceAssignment[] InterfaceAssignments { get; set; }
    }
}
