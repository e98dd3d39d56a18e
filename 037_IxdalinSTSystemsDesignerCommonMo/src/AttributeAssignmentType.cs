/*
 * Enumerates two assignment kinds, Product and Interface, with the default values 0 and 1.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum AttributeAssignmentType
    {
        Product,
        Interface
    }
}
