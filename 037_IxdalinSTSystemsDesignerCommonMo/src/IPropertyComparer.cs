/*
 * Declares an int-returning comparison of two property values, given their definition and a
 * language code.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyComparer
    {
        int Compare(PropertyDefinition propertyDefinition, string languageCode, object value1, object value2);
    }
}
