/*
 * An entity that declares an attribute's type and an optional import name.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class AttributeDeclaration : Entity
    {
        public AttributeType Type { get; set; }

        public string? ImportName { get; set; }
    }
}
