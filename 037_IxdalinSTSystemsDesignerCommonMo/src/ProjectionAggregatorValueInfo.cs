namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// How many rows of a group hold one value of the aggregated property.
    /// </summary>
    public class ProjectionAggregatorValueInfo
    {
        public int Count { get; set; }
    }
}
