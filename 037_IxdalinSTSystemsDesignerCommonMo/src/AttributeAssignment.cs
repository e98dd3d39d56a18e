/*
 * An entity assignment that also carries an attribute value string and its assignment type.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class AttributeAssignment : EntityAssignment
    {
        public string Value { get; set; }

        public AttributeAssignmentType Type { get; set; }
    }
}
