/*
 * Declares lookup of a property's default value by property id, returned as an object.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ISystemSettingsValueGetter
    {
        object GetPropertyDefaultValue(string propertyId);
    }
}
