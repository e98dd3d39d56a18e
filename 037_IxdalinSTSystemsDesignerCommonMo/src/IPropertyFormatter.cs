/*
 * Declares conversion of a property value to a string for a given definition and language code.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyFormatter
    {
        string GetString(PropertyDefinition propertyDefinition, string languageCode, object value);
    }
}
