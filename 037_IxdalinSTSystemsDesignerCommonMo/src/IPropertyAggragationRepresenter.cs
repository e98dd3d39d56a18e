/*
 * Declares how one property's aggregation becomes a string in a given language, where the
 * aggregation is a list sorted by object key.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    public interface IPropertyAggragationRepresenter
    {
        string GetResult(PropertyDefinition definition, SortedList<object, ProjectionAggregatorValueInfo> aggregation, string languageCode);
    }
}
