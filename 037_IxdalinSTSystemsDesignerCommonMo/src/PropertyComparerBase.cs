namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Compares two property values of type T; values of another type sort as null.
    /// </summary>
    public abstract class PropertyComparerBase<T> : IPropertyComparer
    {
        public int Compare(PropertyDefinition propertyDefinition, string languageCode, object value1, object value2)
        {
            return Compare(value1 is T t1 ? t1 : default(T), value2 is T t2 ? t2 : default(T));
        }

        protected abstract int Compare(T value1, T value2);
    }
}
