namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Shows a group's aggregated numeric values as their sum (each value times the number of rows
    /// that hold it).
    /// </summary>
    public class PropertyAggragationRepresenterSum : IPropertyAggragationRepresenter
    {
        public string GetResult(PropertyDefinition definition, SortedList<object, ProjectionAggregatorValueInfo> aggregation, string languageCode)
        {
            if (aggregation == null || aggregation.Count == 0)
            {
                return string.Empty;
            }

            var sum = aggregation
                .Where(a => a.Key != null)
                .Sum(a => Convert.ToDecimal(a.Key, CultureInfo.InvariantCulture) * a.Value.Count);
            return sum.ToString(CultureInfo.GetCultureInfo(languageCode ?? "en"));
        }
    }
}
