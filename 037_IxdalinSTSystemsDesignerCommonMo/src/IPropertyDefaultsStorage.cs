/*
 * Declares storage of property values by string id. Get takes a fallback default and the expected
 * Type, and Set stores a value.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    public interface IPropertyDefaultsStorage
    {
        object Get(string propertyId, object defaultValue, Type propertyType);

        void Set(string propertyId, object value);
    }
}
