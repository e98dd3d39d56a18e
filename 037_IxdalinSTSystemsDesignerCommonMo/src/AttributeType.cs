/*
 * Enumerates five value kinds, numbered 0 to 4 in declaration order from Double to StringList.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum AttributeType
    {
        Double,
        Integer,
        Boolean,
        String,
        StringList
    }
}
