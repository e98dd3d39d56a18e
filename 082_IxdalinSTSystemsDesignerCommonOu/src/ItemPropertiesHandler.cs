/*
 * Returns an item's value as Object for a placeholder and a language.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public interface ItemPropertiesHandler<T>
    {
        Object GetPropertyValue(String propertyPlaceHolder, T item, String language);
    }
}
