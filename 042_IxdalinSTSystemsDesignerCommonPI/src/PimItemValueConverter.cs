/*
 * Converts a PimItem's value to a requested type. Value types go through Convert.ChangeType, with
 * an optional format provider, while reference types are handed to the injected serializer to
 * deserialize.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp;

public class PimItemValueConverter : IPimItemValueConverter
{
    private ISerializer _serializer;

    public PimItemValueConverter(
        ISerializer serializer
    )
    {
        _serializer = serializer;
    }

    public T Convert<T>(
        PimItem item
    )
    {
        // A null item throws here instead of reaching the conversion.
        ArgumentChecker.ThrowIfNullFast(item);

        return typeof(T).IsValueType
            ? (T)System.Convert.ChangeType(item.Value, typeof(T))
            : (T)_serializer.Deserialize(typeof(T), item.Value);
    }

    public T Convert<T>(
        PimItem item,
        IFormatProvider formatProvider
    )
    {
        ArgumentChecker.ThrowIfNullFast(item);

        return typeof(T).IsValueType
            ? (T)System.Convert.ChangeType(item.Value, typeof(T), formatProvider)
            : (T)_serializer.Deserialize(typeof(T), item.Value);
    }

    public T Convert<T>(
        PimItem item,
        IFormatProvider formatProvider,
        T fallback
    )
    {
        // The fallback is used only when the item is null; a value that ChangeType cannot convert
        // still throws, as in the other overloads.
        if (item == null)
        {
            return fallback;
        }

        return typeof(T).IsValueType
            ? (T)System.Convert.ChangeType(item.Value, typeof(T), formatProvider)
            : (T)_serializer.Deserialize(typeof(T), item.Value);
    }
}
