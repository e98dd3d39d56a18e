namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    /// <summary>
    /// Orders values of one comparable type by their own order, others by their text; null comes first.
    /// </summary>
    public class DefaultPropertyComparer : IPropertyComparer
    {
        public int Compare(PropertyDefinition propertyDefinition, string languageCode, object value1, object value2)
        {
            if (value1 == null || value2 == null)
            {
                return (value1 == null ? 0 : 1) - (value2 == null ? 0 : 1);
            }

            if (value1 is IComparable comparable && value1.GetType() == value2.GetType())
            {
                return comparable.CompareTo(value2);
            }

            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCulture);
        }
    }
}
